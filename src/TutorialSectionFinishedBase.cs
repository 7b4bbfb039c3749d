/*
 * Data for the section-finished event: SectionID is a plain property over a private field.
 */
using uFrame.Kernel;
namespace Draterex {
    public class TutorialSectionFinishedBase {
        private string _SectionID;
        
        public string SectionID {
            get {
                return _SectionID;
            }
            set {
                _SectionID = value;
            }
        }
    }
}
