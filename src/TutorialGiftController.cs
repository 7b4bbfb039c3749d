using UnityEngine;

namespace Draterex
{
    public class TutorialGiftController : TutorialGiftControllerBase
    {
        #region Initialization

        public override void InitializeTutorialGift(TutorialGiftViewModel viewModel)
        {
            // The base call registers the view model with the gift manager.
            base.InitializeTutorialGift(viewModel);
        }

        #endregion
        #region Custom Methods

        #endregion
    }
}
