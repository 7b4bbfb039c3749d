/*
 * Keeps its base's registration unchanged; Load just calls the base implementation.
 */
namespace Draterex {
    
    
    public class TMRCoreSystemLoader : TMRCoreSystemLoaderBase {
        
        public override void Load() {
            base.Load();
        }
    }
}
