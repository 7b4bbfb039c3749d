using uFrame.IOC;
using uFrame.MVVM;
using UniRx;

namespace Draterex
{
    /// <summary>
    /// Puts every sub-menu in the manager's Menus, so transitions find it by identifier. Pushing a
    /// menu onto MenuStack opens it and gives it focus; taking it off closes it.
    /// </summary>
    public class SubMenuController : SubMenuControllerBase
    {
        [Inject("MenuManager")]
        public MenuManagerViewModel MenuManager;

        public override void InitializeSubMenu(SubMenuViewModel viewModel)
        {
            base.InitializeSubMenu(viewModel);

            MenuManager.Menus.Add(viewModel);

            MenuManager.MenuStack.Changes.Where(change => change.Item2 == viewModel).Subscribe(change =>
            {
                if (change.Item1 == CollectionChange.Add)
                {
                    viewModel.OpenSubMenu.OnNext(new OpenSubMenuCommand());
                    MenuManager.MenuFocus = viewModel;
                }
                else if (change.Item1 == CollectionChange.Remove)
                {
                    viewModel.CloseSubMenu.OnNext(new CloseSubMenuCommand());
                }
            });
        }
    }
}
