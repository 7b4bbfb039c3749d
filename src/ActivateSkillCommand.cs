/*
 * A uFrame view-model command carrying a SkillType; TMRCoreControllerBase passes the whole command
 * on to ActivateSkill.
 */
using uFrame.MVVM;

namespace Draterex
{
    public class ActivateSkillCommand : ViewModelCommand {
		private SkillType _Skill;
        
        public SkillType Skill {
            get {
                return _Skill;
            }
            set {
                _Skill = value;
            }
        }
    }
}
