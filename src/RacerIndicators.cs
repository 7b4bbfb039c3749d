namespace Draterex
{
    using PathologicalGames;
    using System.Collections.Generic;
    using UniRx;
    using uFrame.MVVM.Bindings;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Keeps a pooled screen marker over each racer's car, pinned inside the screen edge when the
    /// car is off view.
    /// </summary>
    public class RacerIndicators : RacerIndicatorsBase
    {
        public Camera referenceCamera;
        public List<RectTransform> Markers = new List<RectTransform>();

        /// <summary>
        /// Only the width is recomputed; the height stays at a fixed 1080 reference so positions
        /// are in 1080-tall canvas units.
        /// </summary>
        private float screenWidth = 1920;//is set to a sensible value on awake
        private float screenHeight = 1080;
        private Dictionary<RacerViewModel, RectTransform> targetDictionary = new Dictionary<RacerViewModel, RectTransform>();

        public Color playerColor = Color.blue;
        public Color opponentColor = Color.white;

        private bool updateTargets = false;
        ScreenOrientation currentOrientation;

        private void Awake()
        {
            currentOrientation = Screen.orientation;
            CheckScreenValues();

            if (referenceCamera == null)
            {
                referenceCamera = Camera.main;
            }
        }

        private void CheckScreenValues()
        {
            // Integer arithmetic before the float assignment, so the width is truncated. Example:
            // 1080 * 2436 / 1125 gives 2338.
            screenWidth = 1080 * Screen.width / Screen.height;
        }

        private void LateUpdate()
        {

            if (updateTargets)
            {
                foreach (var keyValuePair in targetDictionary)
                {
                    MoveIcon(keyValuePair.Key.CarPosition, keyValuePair.Value);
                }
            }
        }

        public override void Update()
        {
            base.Update();
            // LateUpdate also runs from Update, so markers move twice per frame.
            LateUpdate();
            // A turned screen has another width.
            if (currentOrientation != Screen.orientation)
                CheckScreenValues();
            currentOrientation = Screen.orientation;
        }

        private void MoveIcon(Vector3 worldPosition, RectTransform iconTransform)
        {
            //savePos = the Camera position in viewport space - { .5f, .5f }
            //this makes it a vector that is clamped between (-0.5f, -0.5f) and (0.5f, 0.5f)
            var viewportPoint = referenceCamera.WorldToViewportPoint(worldPosition);
            var savePos = (Vector2)(viewportPoint - new Vector3(0.5f, 0.5f));
            // Behind the camera the projection comes out mirrored, so it is turned back.
            if (viewportPoint.z < 0)
                savePos = -savePos;

            //next we shrink the savePos vector by the corresponding variable and the screen size.
            //this forces the savePos vector to stay between lower and higher values of 0.5f/screenWidth and 0.5f/screenHeight
            //forcing the vector to stay between rectangular bounds.
            //bounds are:
            //
            //screenWidth/-4          screenWidth/4
            //  _______________________________________
            // |-------------------------------------  |screenHeight/-4
            // |																				|
            // |																				|
            // |                                       | screenHeight/4
            //
            //

            Vector2 iconSizeOffset = iconTransform.sizeDelta + new Vector2(0, 100);

            // Half the icon size, plus 100 extra vertically, as a fraction of the reference
            // screen, is kept clear of each edge. Example: a 100 by 50 icon on 1920 by 1080 gives
            // bounds of about 0.474 by 0.431.
            var saveVectorBounds = new Vector2(1f / 2 - iconSizeOffset.x / 2 / screenWidth, 1f / 2 - iconSizeOffset.y / 2 / screenHeight);

            // Values are in viewport units centred on zero, so an on-screen car stays within about
            // ±0.5 and gets no clamping unless it sits close to an edge.
            var clampedVector = new Vector2(Mathf.Clamp(savePos.x, -saveVectorBounds.x, saveVectorBounds.x), Mathf.Clamp(savePos.y, -saveVectorBounds.y, saveVectorBounds.y));
            //Transform the savePos vector back into "original" scale
            //Unclamped vectors will show up as being on top of objects (which is intended when the object is visible),
            //but clamped vectors will be on the edge of a rectangle about
            var unclampedVector = new Vector3(clampedVector.x * screenWidth, clampedVector.y * screenHeight, 0);
            // This assumes the marker is anchored at its parent's centre.
            iconTransform.anchoredPosition = unclampedVector;
        }

#pragma warning disable CS0672 // Member overrides obsolete member
        public override void OnGameReady()
#pragma warning restore CS0672 // Member overrides obsolete member
        {
            base.OnGameReady();
            // Markers only follow cars while the game is ready or ongoing; pause and game over
            // freeze them.
            updateTargets = true;
        }

#pragma warning disable CS0672 // Member overrides obsolete member
        public override void OnGamePaused()
#pragma warning restore CS0672 // Member overrides obsolete member
        {
            base.OnGamePaused();
            updateTargets = false;
        }

#pragma warning disable CS0672 // Member overrides obsolete member
        public override void OnGameOngoing()
#pragma warning restore CS0672 // Member overrides obsolete member
        {
            base.OnGameOngoing();
            updateTargets = true;
        }
#pragma warning disable CS0672 // Member overrides obsolete member
        public override void OnGameOver()
#pragma warning restore CS0672 // Member overrides obsolete member
        {
            base.OnGameOver();
            updateTargets = false;
        }

        public override void RacersOnAdd ( RacerViewModel arg1 )
        {

            Transform marker = PoolManager.Pools["UI"].Spawn("RacerMarker");
            // Adding the same racer twice throws, since Add rejects duplicate keys.
            targetDictionary.Add(arg1, marker as RectTransform);
            marker.SetParent(transform);

            Text nameLabel = targetDictionary[arg1].GetComponentInChildren<Text>();
            nameLabel.text = arg1.Name;
            // Only the next name change after spawning is shown; later renames are not.
            arg1.NameProperty.Take(1).Subscribe((_) => { nameLabel.text = arg1.Name; });
            nameLabel.color = opponentColor;


            // The colour subscription is dropped as soon as IsActive changes.
            arg1.IsPlayerProperty.Subscribe(isPlayer => { nameLabel.color = (isPlayer) ? playerColor : opponentColor; }).DisposeWhenChanged(arg1.IsActiveProperty);


            // The marker is hidden the first time the racer goes inactive but stays in the
            // dictionary and keeps being moved.
            arg1.IsActiveProperty.Where(isActive => !isActive).Take(1).Subscribe(marker.gameObject.SetActive);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Despawns every item in the shared "UI" pool, not only this view's markers.
            PoolManager.Pools["UI"].DespawnAll();
        }

        public override void RacersOnRemove ( RacerViewModel arg1 )
        {
            // Throws if the racer was never added.
            PoolManager.Pools["UI"].Despawn(targetDictionary[arg1]);
            targetDictionary.Remove(arg1);
        }
    }
}
