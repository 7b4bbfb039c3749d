/*
 * Concrete store item view model that only passes the aggregator to StoreItemViewModelBase.
 */
namespace Draterex {
    using uFrame.Kernel;
    using uFrame.MVVM;
    
    
    public class StoreItemViewModel : StoreItemViewModelBase {
        
        public StoreItemViewModel(IEventAggregator aggregator) : 
                base(aggregator) {
        }
    }
}
