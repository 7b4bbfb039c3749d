/*
 * Shows the record time for the current race's track. After the kernel loads, WaitForService
 * retries every 0.1 seconds until TMRCoreService is injected. It then sets the track name from
 * RaceManagerService and the time from TMRCoreService, and the time change handler formats that
 * time for display.
 */
using uFrame.IOC;
using UnityEngine;
using Invert.Core.GraphDesigner;
using UnityEngine.UI;

namespace Draterex
{
    public class TrackRecordView : TrackRecordViewBase
    {
        [Inject, HideInInspector]
        public RaceManagerService RaceManagerService;

        [Inject, HideInInspector]
        public TMRCoreService TMRCoreService;

        public Text recordText;
        public Text trackName;

        public override void KernelLoaded()
        {
            base.KernelLoaded();

            WaitForService();
        }

        private void WaitForService()
        {
            if (TMRCoreService == null)
            {
                Invoke("WaitForService", 0.1f);
                return;
            }

            TrackRecord.TrackName = RaceManagerService.GetCurrentRace().Name;
            if(trackName != null)
                trackName.text = TrackRecord.TrackName;
            // Reads the record stored under the race name.
            TrackRecord.Time = TMRCoreService.GetTrackRecord(TrackRecord.TrackName);
        }

        public override void TimeChanged(float arg1)
        {
            // For example, 75.3 seconds gives 1 minute and 15.3 seconds, shown as 01:15.30.
            var minutes = Mathf.FloorToInt(arg1 / 60f);
            var seconds = arg1 % 60;
            if(recordText != null)
                recordText.text = string.Format("{0}:{1}", minutes.ToString("00"), seconds.ToString("00.00"));
        }
    }
}
