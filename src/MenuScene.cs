using System.Collections;
using System.Collections.Generic;
using uFrame.IOC;
using uFrame.Kernel;

namespace Draterex
{
    /// <summary>
    /// The root component of the scene type "MenuScene". A frame after the kernel has loaded (so
    /// the scene's sub-menu views have their view models), it rebuilds the menu stack that came
    /// with the scene's LoadSceneCommand, or opens the Garage when the scene came without one.
    /// </summary>
    public class MenuScene : uFrameComponent
    {
        [Inject]
        public SceneManagementService SceneManagementService;

        public override void KernelLoaded()
        {
            base.KernelLoaded();
            StartCoroutine(RebuildMenuStack());
        }

        IEnumerator RebuildMenuStack()
        {
            yield return null;
            var settings = SceneManagementService.LastSettings as MenuSceneSettings;
            Publish(new MenuTransition { TargetStack = settings != null ? settings.MenuStack : new List<string> { "Garage" } });
        }
    }
}
