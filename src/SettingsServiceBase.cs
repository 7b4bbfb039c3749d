/*
 * Base for SettingsService; its Setup only forwards to the system service base class.
 */
using uFrame.Kernel;

namespace Draterex
{
    public class SettingsServiceBase : uFrame.Kernel.SystemServiceMonoBehavior
    {
        public override void Setup()
        {
            base.Setup();
        }
    }
}
