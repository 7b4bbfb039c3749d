/*
 * Concrete reward view model whose constructor only passes the event aggregator to its base.
 */
namespace Draterex {
    public class RaceRewardViewModel : RaceRewardViewModelBase {
        public RaceRewardViewModel(uFrame.Kernel.IEventAggregator aggregator) : 
                base(aggregator) {
        }
    }
}
