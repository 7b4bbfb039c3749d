namespace Draterex
{
    using System.Collections.Generic;
    using uFrame.MVVM;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Lists the race results: a row per result under `rows`, made from `rowPrefab`, whose
    /// children Place, Name and Time show the place, the driver and the time as mm:ss.ff.
    /// </summary>
    public class LapTimeView : LapTimeViewBase
    {
        public GameObject rowPrefab;
        public Transform rows;

        private Dictionary<RaceResult, GameObject> resultRows = new Dictionary<RaceResult, GameObject>();

        public override void ResultsOnAdd(RaceResult arg1)
        {
            var row = Instantiate(rowPrefab, rows);
            row.name = "Result" + arg1.Position;
            row.transform.Find("Place").GetComponent<Text>().text = arg1.Position.ToString();
            row.transform.Find("Name").GetComponent<Text>().text = arg1.DriverName;
            var minutes = Mathf.Floor(arg1.RaceTime / 60f);
            var seconds = arg1.RaceTime - minutes * 60f;
            row.transform.Find("Time").GetComponent<Text>().text = string.Format("{0}:{1}", minutes.ToString("00"), seconds.ToString("00.00"));
            resultRows[arg1] = row;
        }

        public override void ResultsOnRemove(RaceResult arg1)
        {
            GameObject row;
            if (!resultRows.TryGetValue(arg1, out row)) return;
            resultRows.Remove(arg1);
            Destroy(row);
        }

        protected override void InitializeViewModel(ViewModel model)
        {
            base.InitializeViewModel(model);
        }

        public override void Bind()
        {
            base.Bind();
        }
    }
}
