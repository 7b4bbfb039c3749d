/*
 * All four racer list command handlers are left empty, and the initialize and bind overrides only
 * pass through to the base, so every behavior comes from RacerListViewBase.
 */
namespace Draterex
{
    using uFrame.MVVM;

    public class RacerListView : RacerListViewBase
    {
        protected override void InitializeViewModel ( ViewModel model )
        {
            base.InitializeViewModel ( model );
        }

        public override void Bind ()
        {
            base.Bind ();
        }

        public override void RacerListCleanupExecuted ( RacerListCleanupCommand command )
        {
        }

        public override void RacerListResetExecuted ( RacerListResetCommand command )
        {
        }

        public override void RacerListStartExecuted ( RacerListStartCommand command )
        {
        }

        public override void RacerListStopExecuted ( RacerListStopCommand command )
        {
        }


    }
}
