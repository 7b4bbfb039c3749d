namespace Draterex
{
    using UniRx;
    using UnityEngine;

    /// <summary>
    /// Shows the post-race reward: cash, finishing place with its trophy, and an experience bar
    /// animated from the old fill to the new one.
    /// </summary>
    public class RaceRewardView : RaceRewardViewBase
    {

        [uFrame.IOC.Inject]
        public TMRCoreService ScoreService;


        [uFrame.IOC.Inject]
        public ProgressionService ProgressionService;

        [uFrame.IOC.Inject]
        public InventoryService InventoryService;

    
		public UnityEngine.UI.Text cashText;
		public UnityEngine.UI.Text PositionText;
        public ProgressBarAnimator expBar;
        private SubMenuView subMenu;
        public System.Collections.Generic.List<UnityEngine.GameObject> trophyGraphics;


        protected override void InitializeViewModel (uFrame.MVVM.ViewModel model)
        {
            base.InitializeViewModel (model);
        }

        public override void Bind ()
        {
            base.Bind ();
        }
    

		private void Awake()
		{
            subMenu = GetComponentInParent<SubMenuView>();
            // The parent sub menu's view model may not be bound yet at Awake, so the subscription
            // is retried every 0.1 seconds until it exists.
            Invoke("SubMenuSubscription", 0.1f);
		}

        private void SubMenuSubscription()
        {
            if(subMenu.SubMenu == null)
            {
                Invoke("SubMenuSubscription", 0.1f);
                return;
            }
            // The reward animation replays each time the sub menu enters MenuIdle, not only the
            // first time.
            subMenu.SubMenu.StateProperty.Where((state) => { return state is MenuIdle; }).Subscribe((_) =>
            {
                ExecuteAnimateReward();
            }).DisposeWith(gameObject);
        }
		

		
		public override void ExpChanged ( int arg1 )
		{
			
		}
		
		public override void GoldChanged ( int arg1 )
		{
			cashText.text = arg1.ToString ();
		}

        public override void AnimateRewardExecuted(AnimateRewardCommand command)
        {
            var progressiveStat = ProgressionService.GetProgressiveStat("Player", "Level");

            float playerExpTotal = progressiveStat.ProgressInLevel;

            var fillValues = ScoreService.GetLatestRewards();

            // fillValues[0] is the experience just gained; a negative result means the gain
            // crossed a level boundary.
            var oldExp = playerExpTotal - fillValues[0];


            //Ratio of exp that was progressed in the level already / total exp available in the level.
            var oldBarFill = oldExp / progressiveStat.NextLevelCost;

            //Actual new exp bar amount
            var newBarFill = playerExpTotal / progressiveStat.NextLevelCost;


            //THis is when you level up due to this exp gain
            //New ratio will be
            //1 (full exp bar for progressed level)
            //-
            //Ratio of old exp that was required to level up
            //over
            //the new exp bar amount
            if(oldExp < 0)
            {
                //1f for the initial purple bar that already should be at 100% fill
                oldBarFill = 1f - Mathf.Abs(oldExp / ProgressionService.GetLevelCost(progressiveStat.CurrentLevel - 1));
                // Going past 1 makes the bar fill once and carry on into the new level. Example:
                // 30 into a 100 cost level after gaining 50 from a previous level costing 80 gives
                // oldExp -20, old fill 0.75 and new fill 1.3.
                newBarFill++;
            }

            //Setting the exp bar's progress at the previous value and then animating to the new amount.
            if(expBar != null)
                expBar.AnimateBar(oldBarFill, newBarFill);




            //Variables that we watch and reward is updated once they're changed.
            //Just like with the exp, the exp bar is updated if the amount changes from the last time
            //exp was addedinto the progression. So it's handled in two steps of changing these variables.
            //first the previous value and then the new one.
            RaceReward.Gold = fillValues[1];
            // Position and Competitors both call SetPosition through their change handlers, so the
            // text and trophy refresh on either assignment.
            RaceReward.Position = fillValues[2];
            RaceReward.Competitors = fillValues[3];
        }

        public override void PositionChanged ( int arg1 )
		{
		    SetPosition();
		}

		public override void CompetitorsChanged ( int arg1 )
        {
		    SetPosition();
		}

        private void SetPosition()
        {
            // Only places 1 to 4 have text and a trophy; the place shown before is cleared first.
            PositionText.text = string.Empty;
            foreach (var trophy in trophyGraphics) trophy.SetActive(false);
            switch(RaceReward.Position)
            {
                case 1:
                    PositionText.text = "1st";
                    trophyGraphics[0].SetActive(true);
                    break;
                case 2:
                    PositionText.text = "2nd";
                    trophyGraphics[1].SetActive(true);
                    break;
                case 3:
                    PositionText.text = "3rd";
                    trophyGraphics[2].SetActive(true);
                    break;
                case 4:
                    PositionText.text = "4th";
                    trophyGraphics[3].SetActive(true);
                    break;
            }
        }
    }
}
