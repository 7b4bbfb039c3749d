/*
 * Progressive stat view model; it adds nothing and hands the event aggregator to its base.
 */
using UniRx;
using UnityEngine;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.IOC;
namespace Draterex {
    public class ProgressiveStatViewModel : ProgressiveStatViewModelBase {
        public ProgressiveStatViewModel(IEventAggregator aggregator) : 
                base(aggregator) {
        }
    }
}
