/*
 * An empty uFrame command; RaceControllerBase routes it to SelectRace by its sender.
 */
using uFrame.MVVM;

namespace Draterex
{
	public class SelectRaceCommand : ViewModelCommand
	{
	}
}
