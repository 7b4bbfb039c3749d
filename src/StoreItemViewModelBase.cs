/*
 * Defines a store item whose only member is the Purchase command signal, which Bind creates and
 * ExecutePurchase fires. Read and Write only call the base, so a store item stores no data of its
 * own.
 */
namespace Draterex {
    using System.Collections.Generic;
    using uFrame.Kernel;
    using uFrame.MVVM;
    
    
    /// <summary>
    /// An item of the game store with its Purchase command, which StoreItemController routes.
    /// </summary>
    public class StoreItemViewModelBase : ViewModel {
        
        private Signal<PurchaseCommand> _Purchase;
        
        public StoreItemViewModelBase(IEventAggregator aggregator) : 
                base(aggregator) {
        }
        
        public virtual Signal<PurchaseCommand> Purchase {
            get {
                return this._Purchase;
            }
            set {
                this._Purchase = value;
            }
        }
        
        public override void Bind() {
            base.Bind();
            // Purchase stays null until Bind runs, so ExecutePurchase must come after Bind.
            this.Purchase = new Signal<PurchaseCommand>(this);
        }
        
        public virtual void ExecutePurchase() {
            this.Purchase.OnNext(new PurchaseCommand());
        }
        
        public override void Read(ISerializerStream stream) {
            base.Read(stream);
        }
        
        public override void Write(ISerializerStream stream) {
            base.Write(stream);
        }
        
        protected override void FillCommands(List<ViewModelCommandInfo> list) {
            base.FillCommands(list);
            // Registers the signal under the name "Purchase" as a command that takes no parameter.
            list.Add(new ViewModelCommandInfo("Purchase", this.Purchase) {
                        ParameterType = typeof(void)});
        }
        
        protected override void FillProperties(List<ViewModelPropertyInfo> list) {
            base.FillProperties(list);
        }
    }
}
