/*
 * Handles a setting view model's refresh and save commands through the injected SettingsService,
 * which reloads the value from storage or defaults or writes it out.
 */
namespace Draterex
{
    public class SettingController : SettingControllerBase
    {
        [uFrame.IOC.Inject]
        public SettingsService SettingsService;

        public override void InitializeSetting(SettingViewModel viewModel)
        {
            base.InitializeSetting(viewModel);
        }

        public override void RefreshValue(SettingViewModel viewModel)
        {
            base.RefreshValue(viewModel);
            // RefreshSetting updates the passed object in place and returns that same object, so
            // the reassignment has no effect outside this method.
            viewModel = SettingsService.RefreshSetting(viewModel);
        }

        public override void SaveValue(SettingViewModel viewModel)
        {
            base.SaveValue(viewModel);
            SettingsService.SaveSetting(viewModel);
        }
    }
}
