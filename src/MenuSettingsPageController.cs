/*
 * Settings page controller whose initialization does nothing.
 */
namespace Draterex
{
    public class MenuSettingsPageController : MenuSettingsPageControllerBase
    {

        public override void InitializeMenuSettingsPage(MenuSettingsPageViewModel menuSettingsPage)
        {
        }
    }
}
