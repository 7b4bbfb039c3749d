/*
 * Concrete core view model whose constructor only forwards the event aggregator to the base.
 */
namespace Draterex {
    public class TMRCoreViewModel : TMRCoreViewModelBase {
        public TMRCoreViewModel(uFrame.Kernel.IEventAggregator aggregator) : 
                base(aggregator) {
        }
    }
}
