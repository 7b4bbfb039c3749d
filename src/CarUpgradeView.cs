using UnityEngine;
using UnityEngine.UI;
using uFrame.MVVM;
using uFrame.IOC;

namespace Draterex
{
    /// <summary>
    /// Shows one stat of an actor (level, next cost and the progress made in the level) and asks
    /// the store for the upgrade when its buy button (wired to Buy) is pressed.
    /// </summary>
    public class CarUpgradeView : CarUpgradeViewBase
    {
        [Inject]
        public ProgressionService ProgressionService;

        public string owner = "PlayerCar";

        public string stat;

        public Text level;

        public Text cost;

        public Text progress;

        public override void KernelLoaded()
        {
            base.KernelLoaded();

            SetViewModel();
        }

        void SetViewModel()
        {
            if (ProgressionService == null)
            {
                Invoke("SetViewModel", 0.1f);
                return;
            }
            ViewModelObject = ProgressionService.GetProgressiveStat(owner, stat);
        }

        public override void CurrentLevelChanged(int arg1)
        {
            if (level != null) level.text = arg1 + "/" + ProgressiveStat.MaxLevel;
        }

        public override void NextLevelCostChanged(int arg1)
        {
            if (cost != null) cost.text = arg1.ToString();
        }

        public override void ProgressInLevelChanged(int arg1)
        {
            if (progress != null) progress.text = arg1 + "/" + ProgressiveStat.NextLevelCost;
        }

        public void Buy()
        {
            Publish(new StoreUpgradePurchase { Owner = owner, Stat = stat });
        }
    }
}
