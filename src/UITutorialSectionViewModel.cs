/*
 * Passes the event aggregator to UITutorialSectionViewModelBase and adds no members, so this
 * section's state is all in the base.
 */
namespace Draterex
{
    using UnityEngine;
    using UniRx;
    using uFrame.IOC;
    using uFrame.Kernel;
    using uFrame.MVVM;

    public class UITutorialSectionViewModel : UITutorialSectionViewModelBase
    {
        public UITutorialSectionViewModel(IEventAggregator aggregator) : base(aggregator)
        {

        }
    }
}
