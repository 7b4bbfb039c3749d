/*
 * Registers the view's sub menus with the shared element once each has its view model, then runs
 * the shared focus check. On any scene load command, it closes the sub menu if the shared element
 * is idle.
 */
using System.Collections.Generic;
using UniRx;
using uFrame.MVVM;
using uFrame.MVVM.Bindings;

namespace Draterex
{
    public class SharedElementView : SharedElementViewBase
    {
        public List<SubMenuView> sharingMenus = new List<SubMenuView>();

        public override void KernelLoaded()
        {
            base.KernelLoaded();

            this.OnEvent<uFrame.Kernel.LoadSceneCommand>().Subscribe(LoadSceneHandler).DisposeWith(gameObject);
            // Invoke calls the method by name, so renaming AddSubMenu breaks this call and the
            // retry below.
            Invoke("AddSubMenu", 0.1f);
        }

        void AddSubMenu()
        {
            var finished = true;
            for (int i = 0; i < sharingMenus.Count; i++)
            {
                if (sharingMenus[i].SubMenu == null)
                {
                    finished = false;
                    break;
                }
            }

            // Retries every 0.5 s until each listed view has a SubMenu; an empty list finishes at
            // once.
            if (finished == false)
            {
                Invoke("AddSubMenu", 0.5f);
                return;
            }

            for (int i = 0; i < sharingMenus.Count; i++)
            {
                // Skips menus already present, so repeated runs add no duplicates.
                if (SharedElement.SharingMenus.Contains(sharingMenus[i].SubMenu))
                    continue;

                SharedElement.SharingMenus.Add(sharingMenus[i].SubMenu);
            }

            ExecuteCheckSharedFocus();
        }

        public void LoadSceneHandler(uFrame.Kernel.LoadSceneCommand loadCommand)
        {
            if (SharedElement.State is MenuIdle)
            {
                ExecuteCloseSubMenu();
            }
        }

    }
}
