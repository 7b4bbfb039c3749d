using UniRx;

namespace Draterex
{
    /// <summary>
    /// A shared element is open while one of its sharing menus has focus, and closed otherwise.
    /// </summary>
    public class SharedElementController : SharedElementControllerBase
    {
        public override void InitializeSharedElement(SharedElementViewModel viewModel)
        {
            base.InitializeSharedElement(viewModel);

            MenuManager.SharedElements.Add(viewModel);

            MenuManager.MenuFocusProperty.Subscribe(_ => viewModel.ExecuteCheckSharedFocus());
        }

        public override void CheckSharedFocus(SharedElementViewModel viewModel)
        {
            base.CheckSharedFocus(viewModel);

            if (viewModel.SharingMenus.Contains(MenuManager.MenuFocus))
                viewModel.ExecuteOpenSubMenu();
            else
                viewModel.ExecuteCloseSubMenu();
        }
    }
}
