/*
 * Settings menu controller whose initialization does nothing.
 */
namespace Draterex
{
    public class MenuSettingsController : MenuSettingsControllerBase
    {

        public override void InitializeMenuSettings( MenuSettingsViewModel menuSettings)
        {
        }
    }
}
