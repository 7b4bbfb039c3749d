/*
 * Overrides the tutorial container's lifecycle hooks: initialize, start, finish, skip and cancel.
 * Each override passes the view model unchanged to the base controller, so every transition
 * currently behaves exactly as the base defines it.
 */
using UnityEngine;

namespace Draterex
{
    public class TutorialContainerController : TutorialContainerControllerBase
    {
        #region Initialization

        public override void InitializeTutorialContainer(TutorialContainerViewModel viewModel)
        {
            base.InitializeTutorialContainer(viewModel);
        }


        public override void StartTutorial(TutorialContainerViewModel viewModel)
        {
            base.StartTutorial(viewModel);
        }


        public override void FinishTutorial(TutorialContainerViewModel viewModel)
        {
            base.FinishTutorial(viewModel);
        }


        /// <summary>
        /// Skip and cancel are distinct entry points even though both only delegate here, so logic
        /// for one does not leak into the other.
        /// </summary>
        public override void SkipTutorial(TutorialContainerViewModel viewModel)
        {
            base.SkipTutorial(viewModel);
        }


        public override void CancelTutorial(TutorialContainerViewModel viewModel)
        {
            base.CancelTutorial(viewModel);
        }

        #endregion
        #region Custom Methods

        #endregion
    }
}
