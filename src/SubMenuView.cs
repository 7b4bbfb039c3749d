/*
 * Drives a sub menu's canvas, active state and animation from its view model's menu states. Primed
 * sets the start position, animate open shows the canvas and starts the entry animation, idle
 * snaps to the end position, and animate close starts the exit animation. FinishEntry and
 * FinishExit report the end of an animation through FinishAnimation and clear SkipAnimation.
 * Because the SubMenu view model may not be bound yet, Check and WaitForKernel poll every 0.1 s
 * until it is.
 */
using UnityEngine;

namespace Draterex
{
    /// <summary>
    /// ReactiveApi SubMenuView
    /// </summary>
    public partial class SubMenuView : SubMenuViewBase
    {
        public bool canClose;

        [HideInInspector]
        private SubMenuAnimation _anim;

        /// <summary>
        /// Canvas attached to game object to enable/disable visibility
        /// </summary>
        private Canvas canvas;

        public bool debug;

        void Awake()
        {
            // Looks on this object and then its parents, and hides the canvas so the menu starts
            // invisible until it opens.
            canvas = GetComponent<Canvas>();
            if (canvas == null)
                canvas = GetComponentInParent<Canvas>();

            if (canvas != null)
                canvas.enabled = false;
        }

        public override void OnMenuPrimed()
        {
            base.OnMenuPrimed();

            SubMenuAnimation.InitPosition();

            if (debug)
                Debug.Log("Animate Primed " + SubMenu.Identifier + ", time: " + Time.realtimeSinceStartup);

        }

        public override void OnMenuAnimateOpen()
        {
            base.OnMenuAnimateOpen();
            if (canvas != null)
            {
                canvas.enabled = true;
            }
            else
                Debug.Log("No canvas");
            // The object may have been deactivated by Check or FinishExit, so it is reactivated
            // before the entry animation starts.
            gameObject.SetActive(true);
            SubMenuAnimation.StartEntryAnimation();

            if (debug)
                Debug.Log("Animate open " + SubMenu.Identifier);
        }

        public override void OnMenuIdle()
        {
            base.OnMenuIdle();
            SubMenuAnimation.FinishPosition();


            if (debug)
                Debug.Log("Animate idle " + SubMenu.Identifier);
        }

        public override void OnMenuAnimateClose()
        {
            base.OnMenuAnimateClose();
            SubMenuAnimation.StartExitAnimation();

            if (debug)
                Debug.Log("Animate close " + SubMenu.Identifier + ", time: " + Time.realtimeSinceStartup);

        }

        protected override void OnEnable()
        {
            base.OnEnable();

            if (debug)
                Debug.Log("Enabling " + name);

            Check();
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            if (debug)
                Debug.Log("Disabling " + name);

            // Returns the menu to MenuPrimed whenever the object is disabled; skipped when no view
            // model is bound.
            if (SubMenu != null)
                SubMenu.StateProperty.SetState<MenuPrimed>();

        }

        void Check()
        {
            if (SubMenu == null)
            {
                Invoke("Check", 0.1f);
                return;
            }

            if (debug)
                Debug.Log(name + " state: " + SubMenu.State);
            // A primed menu deactivates its whole object once enabled, until an open state
            // reactivates it.
            if (SubMenu.State is MenuPrimed)
                gameObject.SetActive(false);

        }

        public void FinishEntry()
        {
            if (debug)
                Debug.Log("Entry animation finished");

            SubMenu.FinishAnimation.OnNext(new FinishAnimationCommand());

            SubMenu.SkipAnimation = false;
        }

        public void FinishExit()
        {
            SubMenu.FinishAnimation.OnNext(new FinishAnimationCommand());

            // After the exit finishes, the object is deactivated only if the state is MenuPrimed
            // by then.
            if (SubMenu.State is MenuPrimed)
                gameObject.SetActive(false);

            SubMenu.SkipAnimation = false;
        }

        public override void KernelLoaded()
        {
            base.KernelLoaded();

            WaitForKernel();
        }

        void WaitForKernel()
        {
            if (SubMenu == null)
            {
                Invoke("WaitForKernel", 0.1f);
                return;
            }
            // Copies the inspector flag once; later changes to canClose are not pushed to the view
            // model.
            SubMenu.CanCloseStack = canClose;
        }
    }
}
