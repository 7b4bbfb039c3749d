/*
 * Binds a tuner race view model from RaceManagerService when the kernel loads, and hides the
 * object if there is none. If one exists, it fills the reward labels and reacts to changes in the
 * tuner's name, picture and car. The picture handler spawns a pooled card under racerImage and
 * writes the race's tuner stats into the card's text children by index.
 */
using PathologicalGames;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace Draterex
{
    public class TunerRaceView : TunerRaceViewBase
    {
        [uFrame.IOC.Inject]
        public RaceManagerService RaceManagerService;
        public Text nameLabel;
        public Text carLabel;
        public RectTransform racerImage;
        public List<Text> rewardsList = new List<Text>();

        public override void KernelLoaded()
        {

            base.KernelLoaded();

            ViewModelObject = RaceManagerService.GetTunerRace();

            if (ViewModelObject == null)
            {
                this.gameObject.SetActive(false);
                return;
            }

            // The loop runs over rewardsList's count, so TunerRace.Rewards must hold at least that
            // many entries.
            for (var i = 0; i < rewardsList.Count; i++)
            {
                rewardsList[i].text = TunerRace.Rewards[i].ToString();
            }
        }

        public override void TunerNameChanged(string arg1)
        {
            if (nameLabel != null) nameLabel.text = arg1;
        }

        public override void TunerPictureChanged(string arg1)
        {
            // An empty picture name spawns nothing; otherwise the name is the spawn key in the
            // "TunerCards" pool.
            if (arg1 != string.Empty)
            {
                var tunerCard = PathologicalGames.PoolManager.Pools["TunerCards"].Spawn(arg1, racerImage);

                if (tunerCard != null)
                {
                    // Centers the card on its racerImage parent.
                    tunerCard.localPosition = Vector3.zero;
                    var tunerStats = tunerCard.FindChild("tuners/tmr_stats_bg/upgrade numbers");
                    // Each child takes the stat at its own index, so TunerStats needs at least
                    // childCount entries.
                    for (int i = 0; i < tunerStats.childCount; i++)
                    {
                        tunerStats.GetChild(i).GetComponent<Text>().text = TunerRace.TunerStats[i].ToString();
                    }
                }
            }
        }

        public override void TunerCarChanged(string arg1)
        {
            if (carLabel != null) carLabel.text = arg1;
        }



    }
}
