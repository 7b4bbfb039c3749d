using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    /// <summary>
    /// Does what Unity does for the game: builds the kernel scene, registers a builder per scene name
    /// for the kernel's scene service, and runs the frame loop at a fixed step.
    /// </summary>
    public class GameHost
    {
        public const float FrameStep = 0.02f;
        public const string MenuSceneName = "MenuScene";

        private readonly TextWriter _out;

        public GameHost(TextWriter output = null)
        {
            _out = output ?? TextWriter.Null;
        }

        public GameObject Kernel { get; private set; }

        public void Start()
        {
            FrameLoop.Reset();
            SceneManager.Builders[MenuSceneName] = MenuScene.Build;
            RaceScene.Register();
            // Unity opens the menu scene and the kernel comes with it, so the menu scene is the
            // active scene when the kernel starts (the menu manager unloads it on a scene change).
            SceneManager.LoadScene(MenuSceneName);
            Kernel = KernelScene.Build();
            RunUntil(() => uFrame.Kernel.uFrameKernel.IsKernelLoaded, 10f);
            _out.WriteLine("kernel loaded: " + KernelScene.Describe(Kernel));
            // The first screen settles (menus open) before the player's first touch.
            Wait(1);
        }

        /// <summary>Runs the frames of that much time, at the fixed step.</summary>
        public void Wait(float seconds)
        {
            Frames(Mathf.Max(1, Mathf.RoundToInt(seconds / FrameStep)));
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++) FrameLoop.Frame(FrameStep);
        }

        public void RunUntil(Func<bool> done, float maxSeconds)
        {
            int frames = Mathf.RoundToInt(maxSeconds / FrameStep);
            for (int i = 0; i < frames && !done(); i++) FrameLoop.Frame(FrameStep);
            if (!done()) throw new TimeoutException("the game did not get there in " + maxSeconds + " s");
        }
    }
}
