namespace Draterex {
    
    
    /// <summary>
    /// The loaders register this type, so overrides of the base's racer setup belong here.
    /// </summary>
    public class RacerController : RacerControllerBase {
        
        public override void InitializeRacer(RacerViewModel viewModel) {
            base.InitializeRacer(viewModel);
        }
    }
}
