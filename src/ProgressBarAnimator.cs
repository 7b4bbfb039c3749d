using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Draterex {
    /// <summary>
    /// Animates a 0..1 progress bar from one fill to another. A value of 1 or more means the bar
    /// fills up and goes on into the next level, e.g. 0.75 to 1.3 runs to full, then from empty to
    /// 0.3, and 1 ends empty.
    /// </summary>
    public class ProgressBarAnimator : MonoBehaviour {
        public Slider bar;
        public float duration = 1f;

        public void AnimateBar(float from, float to) {
            StopAllCoroutines();
            StartCoroutine(Animate(from, to));
        }

        private IEnumerator Animate(float from, float to) {
            // Menu time: the bar runs while the game clock is stopped too.
            for (float t = 0; t < duration; t += Time.unscaledDeltaTime) {
                SetFill(Mathf.Lerp(from, to, t / duration));
                yield return null;
            }
            SetFill(to);
        }

        private void SetFill(float value) {
            bar.value = value >= 1f ? value - 1f : value;
        }
    }
}
