namespace Draterex {
    /// <summary>
    /// Editable loader for Progression
    /// </summary>
    public class ProgressionSystemLoader : ProgressionSystemLoaderBase {
        /// <summary>
        /// Override point; the base registers the managers and controllers.
        /// </summary>
        public override void Load() {
            base.Load();
        }
    }
}
