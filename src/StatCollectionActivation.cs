/*
 * Event handled by StatService: Active true starts a stat session, and false finishes it.
 */
namespace Draterex
{
	public class StatCollectionActivation : StatCollectionActivationBase
	{

	}
}
