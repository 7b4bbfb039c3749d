/*
 * Handles tutorial goals: reaching a goal runs the base logic and then ends the enclosing tutorial
 * part.
 */
using UnityEngine;

namespace Draterex
{
    public class TutorialGoalController : TutorialGoalControllerBase
    {
        #region Initialization

        public override void InitializeTutorialGoal(TutorialGoalViewModel viewModel)
        {
            base.InitializeTutorialGoal(viewModel);
        }


        public override void GoalReached(TutorialGoalViewModel viewModel)
        {
            base.GoalReached(viewModel);
            // Runs after the base handling so that any state it sets is in place before the part
            // finishes.
            viewModel.ExecuteFinishPart();
        }
        #endregion
        #region Custom Methods

        #endregion

    }
}
