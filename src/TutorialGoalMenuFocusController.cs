/*
 * Finishes a menu-focus tutorial part once the menu manager's focused menu has the identifier the
 * part names in Focus. Activation only sets up this wait; the part then finishes itself.
 */
using uFrame.IOC;
using UniRx;
using uFrame.MVVM;
namespace Draterex {
    public class TutorialGoalMenuFocusController : TutorialGoalMenuFocusControllerBase {
        [Inject("MenuManager")]
        public MenuManagerViewModel MenuManager;

        public override void InitializeTutorialGoalMenuFocus(TutorialGoalMenuFocusViewModel viewModel) {
            base.InitializeTutorialGoalMenuFocus(viewModel);
        }

        public override void ActivatePart(TutorialPartViewModel viewModel) {
            base.ActivatePart(viewModel);
            var menuFocus = viewModel as TutorialGoalMenuFocusViewModel;

            // Take(1) finishes the part at most once. DisposeWith ends the wait together with the
            // view model.
            MenuManager.MenuFocusProperty.Where(focus => focus != null && focus.Identifier == menuFocus.Focus)
                .Take(1)
                .Subscribe(_ => menuFocus.ExecuteFinishPart())
                .DisposeWith(viewModel);
        }
    }
}
