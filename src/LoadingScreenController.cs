using UniRx;

namespace Draterex
{
    /// <summary>
    /// The loading screen follows the LoadingScreen events that the menu manager publishes around
    /// a scene change.
    /// </summary>
    public class LoadingScreenController : LoadingScreenControllerBase
    {
        public override void InitializeLoadingScreen(LoadingScreenViewModel viewModel)
        {
            base.InitializeLoadingScreen(viewModel);
            this.OnEvent<LoadingScreen>().Subscribe(loading => viewModel.IsLoading = loading.IsLoading);
        }
    }
}
