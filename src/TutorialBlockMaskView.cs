/*
 * Shows a tutorial overlay that fades in and out on command and follows position and size values
 * from its view model. Awake caches the CanvasGroup and RectTransform. The fade handlers drive
 * CanvasGroup.alpha through LeanTween tweens on this GameObject, and each cancels that object's
 * tweens first, so one fade at a time writes the alpha. KernelLoaded hides the object, fade-in
 * shows it, and the fade-out's completion callback hides it again.
 */
using System.Collections;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using uFrame.MVVM;
using uFrame.IOC;
using uFrame.Kernel;
using Draterex;
using uFrame.MVVM.Bindings;
using uFrame.MVVM.ViewModels;
using uFrame.Serialization;
using uFrame.Serialization.Surrogates;
using uFrame.Hierarchy;
using uFrame.Attributes;
using uFrame.MVVM.Services;

namespace Draterex
{
    public class TutorialBlockMaskView : TutorialBlockMaskViewBase
    {
        private CanvasGroup maskCanvas;
        
        private RectTransform rectTransform;
        
        void Awake()
        {
            maskCanvas = GetComponent<CanvasGroup>();
            rectTransform = GetComponent<RectTransform>();
        }
        
        public override void MaskFadeInExecuted(MaskFadeInCommand command)
        {
            // Awake runs only once the object is first active, so a command that reaches an object
            // that started inactive finds this cache empty and fills it here.
            if (maskCanvas == null)
            {
                maskCanvas = GetComponent<CanvasGroup>();
            }
            // A fade-out still running from the previous section would hide the mask when done.
            LeanTween.cancel(gameObject);
            // Alpha is zeroed before SetActive so the first visible frame is transparent rather
            // than showing the alpha left over from an earlier fade.
            maskCanvas.alpha = 0f;
            gameObject.SetActive(true);
            // Tweens from 0 to 1 over 0.5 seconds, feeding each value to UpdateMaskAlpha. The
            // tween is tied to this GameObject so the cancel calls in both fade handlers can stop
            // it.
            LeanTween.value(gameObject, UpdateMaskAlpha, 0f, 1f, 0.5f);
        }
        
        public override void MaskFadeOutExecuted(MaskFadeOutCommand command)
        {
            // Always starts from 1, whatever the current alpha is. When the tween completes, the
            // object is deactivated.
            // A fade-in still running would go on writing the alpha beside this one.
            LeanTween.cancel(gameObject);
            LeanTween.value(gameObject, UpdateMaskAlpha, 1f, 0f, 0.5f).setOnComplete(FadeOutFinished);
        }
        
        private void UpdateMaskAlpha(float alpha)
        {
            maskCanvas.alpha = alpha;
        }
        
        protected override IEnumerator Start()
        {
            return base.Start();
        }
        
        public override void KernelLoaded()
        {
            base.KernelLoaded();
            // Hidden as soon as the kernel is ready, so the mask appears only through MaskFadeIn.
            gameObject.SetActive(false);
        }
        
        public override void PositionChanged(Vector2 arg1)
        {
            // Sets the world-space position, so the incoming value is read in world coordinates
            // rather than relative to the anchors.
            rectTransform.position = arg1;
        }
        
        public override void HeightChanged(float arg1)
        {
            // Resizes along one axis while keeping the current anchors, so the width and height
            // values act independently.
            rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, arg1);
        }
        
        public override void WidthChanged(float arg1)
        {
            rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, arg1);
        }
        
        private void FadeOutFinished()
        {
            gameObject.SetActive(false);
        }
    }
}
