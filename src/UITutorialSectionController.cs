/*
 * UI tutorial section controller whose only override calls the base initializer unchanged.
 */
namespace Draterex
{
    public class UITutorialSectionController : UITutorialSectionControllerBase
    {
        public override void InitializeUITutorialSection(UITutorialSectionViewModel viewModel)
        {
            base.InitializeUITutorialSection(viewModel);
        }
    }
}
