/*
 * A uFrame command carrying a SkillType Argument, which TMRCoreControllerBase passes on to
 * TrySkill.
 */
using uFrame.MVVM;

namespace Draterex
{
    public class TrySkillCommand : ViewModelCommand {
		private SkillType _Argument;
        
        public SkillType Argument {
            get {
                return _Argument;
            }
            set {
                _Argument = value;
            }
        }
    }
}
