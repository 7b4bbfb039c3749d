using System.Collections.Generic;

namespace Draterex
{
    /// <summary>
    /// Event: move to TargetMenu by TransitionType, or, when TargetStack is set, rebuild the whole
    /// menu stack from it.
    /// </summary>
    public class MenuTransition
    {
        public string TargetMenu;

        public MenuTransitionType TransitionType;

        public List<string> TargetStack;
    }
}
