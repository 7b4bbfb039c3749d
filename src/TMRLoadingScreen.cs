/*
 * Declares a uFrame view component whose SceneManagementService field is filled in through the
 * Inject attribute.
 */
namespace Draterex
{
    using Invert.Core.GraphDesigner;
    using uFrame.Attributes;
    using uFrame.Kernel.Serialization;
    using uFrame.MVVM;
    using uFrame.MVVM.Services;
    using UnityEngine.Events;
    using uFrame.IOC;

    public class TMRLoadingScreen : ViewComponent
    {
        
        [Inject]
        public uFrame.Kernel.SceneManagementService SceneManagementService;
    }

}
