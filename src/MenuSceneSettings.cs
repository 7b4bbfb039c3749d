using System.Collections.Generic;
using uFrame.Kernel;

namespace Draterex
{
    /// <summary>
    /// Settings of the scene type "MenuScene": the menu stack to rebuild once it has loaded,
    /// bottom menu first.
    /// </summary>
    public class MenuSceneSettings : ISceneSettings
    {
        public List<string> MenuStack;
    }
}
