/*
 * Adds nothing of its own; Load simply runs the base loader's registration.
 */
namespace Draterex {
    
    
    public class RaceManagementSystemLoader : RaceManagementSystemLoaderBase {
        
        public override void Load() {
            base.Load();
        }
    }
}
