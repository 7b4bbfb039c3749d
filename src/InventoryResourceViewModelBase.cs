/*
 * Holds one int property, Count. The property object is created when the view model binds, is
 * saved and restored under the key "Count", and is listed for the framework through
 * FillProperties.
 */
namespace Draterex {
    using System.Collections.Generic;
    using uFrame.Kernel;
    using uFrame.MVVM;
    
    
    /// <summary>
    /// One resource an owner holds (the player's "Gold", for example) and how much of it.
    /// </summary>
    public class InventoryResourceViewModelBase : ViewModel {
        
        private P<int> _CountProperty;
        
        public InventoryResourceViewModelBase(IEventAggregator aggregator) : 
                base(aggregator) {
        }
        
        public virtual P<int> CountProperty {
            get {
                return this._CountProperty;
            }
            set {
                this._CountProperty = value;
            }
        }
        
        public virtual int Count {
            get {
                // Count reads and writes go through CountProperty, which is null until Bind has
                // run, so Count must not be used before binding.
                return this.CountProperty.Value;
            }
            set {
                this.CountProperty.Value = value;
            }
        }
        
        public override void Bind() {
            base.Bind();
            // Bind creates the property under the name "Count", replacing any property set before.
            this._CountProperty = new P<int>(this, "Count");
        }
        
        public override void Read(ISerializerStream stream) {
            base.Read(stream);
            // Read assigns through Count and so also depends on Bind having run first.
            this.Count = stream.DeserializeInt("Count");
        }
        
        public override void Write(ISerializerStream stream) {
            base.Write(stream);
            stream.SerializeInt("Count", this.Count);
        }
        
        protected override void FillCommands(List<ViewModelCommandInfo> list) {
            base.FillCommands(list);
        }
        
        protected override void FillProperties(List<ViewModelPropertyInfo> list) {
            base.FillProperties(list);
            // The list gets the same property instance that Bind created.
            list.Add(new ViewModelPropertyInfo(this._CountProperty, false, false, false, false));
        }
    }
}
