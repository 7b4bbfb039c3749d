/*
 * An empty uFrame command type with no payload of its own.
 */
using uFrame.MVVM;

namespace Draterex
{
	public class ShowMoreInfoCommand : ViewModelCommand
	{
	}
}
