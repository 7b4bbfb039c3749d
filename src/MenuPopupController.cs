/*
 * Popup menu controller that marks each view model it initializes as a pop-up.
 */
namespace Draterex
{
    public class MenuPopupController : MenuPopupControllerBase
    {
        public override void InitializeMenuPopup( MenuPopupViewModel viewModel)
        {
            base.InitializeMenuPopup(viewModel);

           

            viewModel.PopUp = true;
        }
    }
}
