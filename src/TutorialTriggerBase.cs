/*
 * Data for the trigger event: TutorialSectionID holds a tutorial key in a plain property.
 */
using uFrame.Kernel;
namespace Draterex {
    public class TutorialTriggerBase {
        private string _TutorialSectionID;
        
        public string TutorialSectionID {
            get {
                return _TutorialSectionID;
            }
            set {
                _TutorialSectionID = value;
            }
        }
    }
}
