/*
 * Event carrying a section ID, published when a tutorial section closes.
 */
using uFrame.Kernel;
namespace Draterex {
    public class TutorialSectionFinished : TutorialSectionFinishedBase {
    }
}
