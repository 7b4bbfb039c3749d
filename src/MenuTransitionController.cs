namespace Draterex
{
    /// <summary>
    /// A transition button publishes a MenuTransition to its target menu, or a SceneTransition to
    /// its target scene; the menu manager does the rest.
    /// </summary>
    public class MenuTransitionController : MenuTransitionControllerBase
    {
        public override void ActivateTransition(MenuTransitionViewModel viewModel)
        {
            base.ActivateTransition(viewModel);
            Publish(new MenuTransition { TargetMenu = viewModel.TargetMenu, TransitionType = viewModel.TransitionType });
        }

        public override void ActivateSceneTransition(MenuTransitionViewModel viewModel)
        {
            base.ActivateSceneTransition(viewModel);
            Publish(new SceneTransition { SceneName = viewModel.TargetScene });
        }
    }
}
