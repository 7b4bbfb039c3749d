namespace Draterex {
    
    
    /// <summary>
    /// The loader registers this type; selecting a tuner race is the RaceController's.
    /// </summary>
    public class TunerRaceController : TunerRaceControllerBase {
    }
}
