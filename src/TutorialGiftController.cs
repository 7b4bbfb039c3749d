/*
 * Runs a gift tutorial part: on activation it credits the configured resource in the inventory and
 * then completes the part at once.
 */
using uFrame.IOC;
using UnityEngine;

namespace Draterex
{
    public class TutorialGiftController : TutorialGiftControllerBase
    {
        /// <summary>
        /// Filled in by the uFrame container; ActivatePart reads it, so it must be injected before
        /// any part is activated.
        /// </summary>
        [Inject]
        public InventoryService InventoryService;

        #region Initialization

        public override void InitializeTutorialGift(TutorialGiftViewModel viewModel)
        {
            base.InitializeTutorialGift(viewModel);
        }

        public override void ActivatePart(TutorialPartViewModel viewModel)
        {
            base.ActivatePart(viewModel);
            var gift = viewModel as TutorialGiftViewModel;
            // The resource is looked up by GiftTarget and Gift, and GiftValue is added to its
            // count; for example, a count of 5 with GiftValue 3 becomes 8.
            InventoryService.GetResource(gift.GiftTarget, gift.Gift).Count += gift.GiftValue;
            // Finishes the part right away, because granting the gift needs no player action.
            viewModel.ExecuteFinishPart();
        }

        #endregion
        #region Custom Methods

        #endregion
    }
}
