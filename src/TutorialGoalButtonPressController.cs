/*
 * Overrides the initialization hook for button-press tutorial goals. It forwards the view model to
 * the base implementation without adding behavior.
 */
using UnityEngine;

namespace Draterex
{
    public class TutorialGoalButtonPressController : TutorialGoalButtonPressControllerBase
    {
        #region Initialization

        public override void InitializeTutorialGoalButtonPress(TutorialGoalButtonPressViewModel viewModel)
        {
            base.InitializeTutorialGoalButtonPress(viewModel);
        }

        #endregion
        #region Custom Methods

        #endregion
    }
}
