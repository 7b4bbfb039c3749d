/*
 * The four race command handlers are empty, and the initialize and bind overrides only call the
 * base, so this class adds nothing of its own to RacerListBase's behavior.
 */
namespace Draterex
{
    using UnityEngine;
    using UnityEngine.SceneManagement;
    using uFrame.MVVM;

    public class RacerList : RacerListBase
    {
        public override void StartTheRaceExecuted ( StartTheRaceCommand command )
        {
           
        }

        public override void FinishTheRaceExecuted ( FinishTheRaceCommand command )
        {
            
        }

        public override void ReloadGameExecuted(ReloadGameCommand command)
        {
            
        }

        public override void StartGameExecuted(StartGameCommand command)
        {
            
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
