namespace Draterex {
    
    
    /// <summary>
    /// The loader registers this type. RaceRewardView does the reward animation itself, so the
    /// controller adds nothing to the base.
    /// </summary>
    public class RaceRewardController : RaceRewardControllerBase {
    }
}
