/*
 * Shows locks over the tuners not yet reached. KernelLoaded starts CheckProgress, which retries
 * every 0.1 seconds until RaceManagerService is injected and then copies its tuner progress into
 * the view model. The progress change handler then updates the locks.
 */
using uFrame.IOC;
using UnityEngine;
using Invert.Core.GraphDesigner;
using System.Collections.Generic;

namespace Draterex
{
    public class TunerManagerView : TunerManagerViewBase
    {
        [HideInInspector, Inject]
        public RaceManagerService RaceManagerService;

        public List<GameObject> Locks = new List<GameObject>();

        public override void TunerProgressChanged(int arg1)
        {
            for (var i = 0; i < Locks.Count; i++)
            {
                // Lock i is shown only when i is above the progress; progress 1 with four locks
                // shows locks 2 and 3.
                Locks[i].SetActive(i > arg1);
            }
        }

        public override void KernelLoaded()
        {
            base.KernelLoaded();
            CheckProgress();
        }

        void CheckProgress()
        {
            if (RaceManagerService == null)
            {
                Invoke("CheckProgress", 0.1f);
                return;
            }

            TunerDataManager.TunerProgress = RaceManagerService.CurrentTunerProgress;
        }
    }
}
