/*
 * Keeps its base's registrations as they are; Load only calls the base.
 */
namespace Draterex {
    
    
    public class TMRUILoader : TMRUILoaderBase {
        
        public override void Load() {
            base.Load();
        }
    }
}
