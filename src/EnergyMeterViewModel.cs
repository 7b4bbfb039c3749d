/*
 * Concrete energy meter view model; its properties, serialization and bindings all come from the
 * base class.
 */
using uFrame.MVVM;
using uFrame.MVVM.Services;
using uFrame.Kernel;
using uFrame.IOC;

// ReSharper disable once CheckNamespace
namespace Draterex {
    public class EnergyMeterViewModel : EnergyMeterViewModelBase
    {
        public EnergyMeterViewModel(IEventAggregator aggregator) : base(aggregator)
        {
        }


    }
}
