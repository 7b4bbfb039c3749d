using UnityEngine;
using UnityEngine.UI;
using uFrame.MVVM;
using uFrame.IOC;

namespace Draterex
{
    /// <summary>
    /// A garage card for one stat of an actor: shows its level and the cost of the next one, and
    /// asks the store for the upgrade when its buy button (wired to Buy) is pressed.
    /// </summary>
    public class UpgradeCard : UpgradeCardBase
    {
        [Inject]
        public ProgressionService ProgressionService;

        public string owner = "PlayerCar";

        public string stat;

        public Text statName;

        public Text level;

        public Text cost;

        public override void KernelLoaded()
        {
            base.KernelLoaded();

            SetViewModel();
        }

        /// <summary>
        /// Retries every 0.1 s until injection has filled ProgressionService, then shows the
        /// service's own stat, so a purchase shows on the card at once.
        /// </summary>
        void SetViewModel()
        {
            if (ProgressionService == null)
            {
                Invoke("SetViewModel", 0.1f);
                return;
            }
            if (statName != null) statName.text = stat;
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

        /// <summary>
        /// The store checks the level cap and the player's gold, takes the gold and levels the stat.
        /// </summary>
        public void Buy()
        {
            Publish(new StoreUpgradePurchase { Owner = owner, Stat = stat });
        }
    }
}
