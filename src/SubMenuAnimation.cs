using System;
using System.Collections;
using UnityEngine;

namespace Draterex
{
    /// <summary>
    /// Moves its sub-menu in from an offset and back out, in unscaled time so that menus still
    /// animate while the game is paused. When a move ends it tells the view (FinishEntry or
    /// FinishExit). A menu with SkipAnimation set finishes on the next frame.
    /// </summary>
    public class SubMenuAnimation : MonoBehaviour
    {
        public float duration = 0.25f;

        public Vector3 offset = new Vector3(0f, -1000f, 0f);

        private SubMenuView view;

        private Coroutine running;

        private SubMenuView View
        {
            get
            {
                if (view == null)
                    view = GetComponent<SubMenuView>();
                return view;
            }
        }

        public void InitPosition()
        {
            Stop();
            transform.localPosition = offset;
        }

        public void FinishPosition()
        {
            Stop();
            transform.localPosition = Vector3.zero;
        }

        public void StartEntryAnimation()
        {
            Stop();
            running = StartCoroutine(Move(offset, Vector3.zero, View.FinishEntry));
        }

        public void StartExitAnimation()
        {
            Stop();
            running = StartCoroutine(Move(Vector3.zero, offset, View.FinishExit));
        }

        private void Stop()
        {
            if (running != null)
                StopCoroutine(running);
            running = null;
        }

        private IEnumerator Move(Vector3 from, Vector3 to, Action finished)
        {
            float time = View.SubMenu.SkipAnimation ? 0f : duration;
            float elapsed = 0f;
            do
            {
                yield return null;
                elapsed += Time.unscaledDeltaTime;
                transform.localPosition = Vector3.Lerp(from, to, time > 0f ? elapsed / time : 1f);
            } while (elapsed < time);
            running = null;
            finished();
        }
    }
}
