namespace Draterex
{
    /// <summary>
    /// A back button's transition closes the current menu.
    /// </summary>
    public class BackButtonController : BackButtonControllerBase
    {
        public override void InitializeBackButton(BackButtonViewModel viewModel)
        {
            base.InitializeBackButton(viewModel);
            viewModel.TransitionType = MenuTransitionType.Close;
        }
    }
}
