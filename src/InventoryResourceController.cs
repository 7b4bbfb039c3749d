using uFrame.MVVM;

namespace Draterex {
    /// <summary>
    /// Editable InventoryResource class, handles initialization of InventoryResourceViewModels.
    /// </summary>
    public class InventoryResourceController : InventoryResourceControllerBase {
        
        public override void InitializeInventoryResource(InventoryResourceViewModel viewModel) {
            base.InitializeInventoryResource(viewModel);
        }
    }
}
