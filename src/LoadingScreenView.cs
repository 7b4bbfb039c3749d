using UnityEngine;

namespace Draterex
{
    /// <summary>
    /// Shows its screen while the game is loading.
    /// </summary>
    public class LoadingScreenView : LoadingScreenViewBase
    {
        public GameObject screen;

        public override void IsLoadingChanged(bool isLoading)
        {
            screen.SetActive(isLoading);
        }
    }
}
