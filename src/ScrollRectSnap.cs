using UnityEngine;
using UnityEngine.UI;

namespace Draterex
{
    /// <summary>
    /// A scroll list of buttons that snaps to one of them: minButtonNum is the index in bttn of
    /// the button in focus (the one nearest the centre).
    /// </summary>
    public class ScrollRectSnap : MonoBehaviour
    {
        public Button[] bttn;

        public int minButtonNum;

        public bool CheckFocus(Button button)
        {
            return bttn[minButtonNum] == button;
        }
    }
}
