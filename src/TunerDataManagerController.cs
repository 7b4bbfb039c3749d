namespace Draterex {
    
    
    /// <summary>
    /// The loader registers this type, so overrides of the base's methods belong here.
    /// </summary>
    public class TunerDataManagerController : TunerDataManagerControllerBase {
    }
}
