/*
 * Concrete inventory resource view model; it adds nothing and only passes the aggregator to its
 * base.
 */
namespace Draterex {
    using uFrame.Kernel;
    using uFrame.MVVM;
    
    
    public class InventoryResourceViewModel : InventoryResourceViewModelBase {
        
        public InventoryResourceViewModel(IEventAggregator aggregator) : 
                base(aggregator) {
        }
    }
}
