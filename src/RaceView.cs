/*
 * Shows one race's details on UI texts (name, competitor count, level name, difficulty with a
 * color, prize amounts) and lets the player pick that race. Awake saves the editor text of the
 * competitor and scene labels as prefixes. The change handlers then write each new value after its
 * prefix. KernelLoaded fills the prize texts from the race's Rewards list. SelectRace passes the
 * bound race on through Publish.
 */
using UnityEngine.SceneManagement;
namespace Draterex
{
    using UnityEngine;
    using UnityEngine.UI;
    using System.Collections.Generic;
    
    public class RaceView : RaceViewBase
    {

        [uFrame.IOC.Inject]
        public RaceManagerService RaceManagerService;

        [uFrame.IOC.Inject("EnergyMeter")]
        public EnergyMeterViewModel EnergyMeter;
    
		public Text nameText;
        public Text competitorText;
        public Text sceneNameText;
        public Text difficultyText;

        public Text firstPrize;
        public Text secondPrize;
        public Text thirdPrize;
        public Text fourthPrize;

        public List<Color> difficultyColors = new List<Color>();
        private string competitorPrefix;
        private string scenePrefix;
        


        private void Awake()
        {
            if (competitorText != null)
            {
                // The label's editor text plus a space becomes the prefix, so a label reading
                // "Competitors" shows "Competitors 8" when 8 arrives; a change before Awake would
                // get an empty prefix.
                competitorPrefix = competitorText.text + " ";
            }
            if (sceneNameText != null)
            {
                scenePrefix = sceneNameText.text + " ";
            }
        }
		
		public override void CompetitorsChanged ( int arg1 )
        {
            if(competitorText != null)
            {
                competitorText.text = competitorPrefix + arg1;
            }		
		}
		
		public override void DifficultyChanged ( Difficulty arg1 )
        {
		    difficultyText.text = arg1.ToString();
            // The enum's integer value indexes difficultyColors, so the list needs one color per
            // Difficulty value, in enum order.
            difficultyText.color = difficultyColors[(int)arg1];
		}
		
		public override void LevelNameChanged ( string arg1 )
        {
            if (sceneNameText != null)
            {
                sceneNameText.text = scenePrefix + arg1;
            }		
		}

		public override void NameChanged ( string arg1 )
        {
            if (nameText != null)
            {
                nameText.text = arg1;
            }		
		}

        public void SelectRace()
        {
            // The bound race object itself is published, not an index or name.
            Publish(Race);
        }


        protected override void OnDisable()
        {
            base.OnDisable();
        }

        public override void KernelLoaded()
        {
            base.KernelLoaded();
            // Rewards must hold at least two entries; a third prize is shown only when present,
            // otherwise its text object is hidden.
            firstPrize.text = Race.Rewards[0].ToString();
            secondPrize.text = Race.Rewards[1].ToString();
            if (Race.Rewards.Count > 2)
            {
                thirdPrize.text = Race.Rewards[2].ToString();
            }
            else
            {
                thirdPrize.gameObject.SetActive(false);
            }
        }
    }
}
