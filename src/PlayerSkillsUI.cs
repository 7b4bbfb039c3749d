namespace Draterex
{
    using uFrame.MVVM;

    /// <summary>
    /// The skill buttons: each one tries its skill; the controller decides whether it runs.
    /// </summary>
    public class PlayerSkillsUI : PlayerSkillsUIBase
    {
        public void TryBoost()
        {
            ExecuteTrySkill(SkillType.Boost);
        }

        public void TryOvertake()
        {
            ExecuteTrySkill(SkillType.Overtake);
        }

        public void TrySlow()
        {
            ExecuteTrySkill(SkillType.Slow);
        }

        protected override void InitializeViewModel(ViewModel model)
        {
            base.InitializeViewModel(model);
        }

        public override void Bind()
        {
            base.Bind();
        }
    }
}
