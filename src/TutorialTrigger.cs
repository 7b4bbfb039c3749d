/*
 * Event naming a tutorial to start; TutorialService publishes and handles it.
 */
using uFrame.Kernel;
namespace Draterex {
    public class TutorialTrigger : TutorialTriggerBase {
    }
}
