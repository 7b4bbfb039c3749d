using UnityEngine;
using UnityEngine.UI;

namespace Draterex
{
    /// <summary>
    /// A scroll list of buttons that snaps to one of them: minButtonNum is the index in bttn of
    /// the button in focus (the one nearest the centre). The list is dragged sideways; the centre
    /// is where its origin rests, and once the drag ends the list settles on the focused button.
    /// </summary>
    public class ScrollRectSnap : MonoBehaviour
    {
        public Button[] bttn;

        public int minButtonNum;

        private bool dragging;

        void Update()
        {
            var offset = transform.localPosition;
            float minDistance = float.MaxValue;
            for (var i = 0; i < bttn.Length; i++)
            {
                float distance = Mathf.Abs(bttn[i].transform.localPosition.x + offset.x);
                if (distance < minDistance)
                {
                    minDistance = distance;
                    minButtonNum = i;
                }
            }

            if (!dragging)
            {
                offset.x = Mathf.Lerp(offset.x, -bttn[minButtonNum].transform.localPosition.x, Time.deltaTime * 10f);
                transform.localPosition = offset;
            }
        }

        public void StartDrag()
        {
            dragging = true;
        }

        public void EndDrag()
        {
            dragging = false;
        }

        public bool CheckFocus(Button button)
        {
            return bttn[minButtonNum] == button;
        }
    }
}
