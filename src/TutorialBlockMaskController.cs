/*
 * Overrides the mask's initialization, fade-in and fade-out hooks from the generated base
 * controller. Each override only forwards the view model to the base implementation and adds no
 * behavior of its own.
 */
using UnityEngine;

namespace Draterex
{
    public class TutorialBlockMaskController : TutorialBlockMaskControllerBase
    {
        #region Initialization

        public override void InitializeTutorialBlockMask(TutorialBlockMaskViewModel viewModel)
        {
            base.InitializeTutorialBlockMask(viewModel);
        }


        /// <summary>
        /// Fade-in and fade-out are separate hooks, so custom behavior can be attached to either
        /// direction on its own.
        /// </summary>
        public override void MaskFadeIn(TutorialBlockMaskViewModel viewModel)
        {
            base.MaskFadeIn(viewModel);
        }

        public override void MaskFadeOut(TutorialBlockMaskViewModel viewModel)
        {
            base.MaskFadeOut(viewModel);
        }

        #endregion
        #region Custom Methods

        #endregion
    }
}
