/*
 * Holds a list of sub-menus that share this element, plus a CheckSharedFocus command signal, on
 * top of the sub-menu behaviour inherited from SubMenuViewModel. Bind creates both members, so it
 * has to run before Read, ExecuteCheckSharedFocus or any use of SharingMenus. The list is saved
 * and loaded only in deep serialization. The command and the collection are listed in FillCommands
 * and FillProperties so the framework can find them by name.
 */
using System.Collections.Generic;
using uFrame.MVVM;
using UniRx;
using uFrame.Kernel;
namespace Draterex
{
    /// <summary>
    /// A sub-menu shared by several menus: it lists them in SharingMenus and checks whether one of
    /// them has focus.
    /// </summary>
    public class SharedElementViewModelBase : SubMenuViewModel
    {
        private ModelCollection<SubMenuViewModel> _SharingMenus;
        private Signal<CheckSharedFocusCommand> _CheckSharedFocus;
        
        public SharedElementViewModelBase(IEventAggregator aggregator) : 
                base(aggregator)
        {
        }
        
        public virtual ModelCollection<SubMenuViewModel> SharingMenus
        {
            get
            {
                return _SharingMenus;
            }
            set
            {
                _SharingMenus = value;
            }
        }
        
        public virtual Signal<CheckSharedFocusCommand> CheckSharedFocus
        {
            get
            {
                return _CheckSharedFocus;
            }
            set
            {
                _CheckSharedFocus = value;
            }
        }
        
        public override void Bind()
        {
            base.Bind();
            // Both members are null until this point, so ExecuteCheckSharedFocus or a deep Read
            // before Bind would throw NullReferenceException.
            CheckSharedFocus = new Signal<CheckSharedFocusCommand>(this);
            // The collection is named with the same string that Read and Write use as its
            // serialization key.
            _SharingMenus = new ModelCollection<SubMenuViewModel>(this, "SharingMenus");
        }
        
        public virtual void ExecuteCheckSharedFocus()
        {
            this.CheckSharedFocus.OnNext(new CheckSharedFocusCommand());
        }
        
        public override void Read(ISerializerStream stream)
        {
            base.Read(stream);
            // Only a deep read touches the list; a shallow read leaves its current members as they
            // are.
            if ((stream.DeepSerialize == true))
            {
                // The list is cleared first so the loaded array replaces it instead of being
                // appended. For example, two stored menus read over three current ones leave two.
                this.SharingMenus.Clear();
                this.SharingMenus.AddRange(stream.DeserializeObjectArray<SubMenuViewModel>("SharingMenus"));
            }
        }
        
        public override void Write(ISerializerStream stream)
        {
            base.Write(stream);
            if ((stream.DeepSerialize == true))
            {
                stream.SerializeArray("SharingMenus", this.SharingMenus);
            }
        }
        
        protected override void FillCommands(List<ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
            list.Add(new ViewModelCommandInfo("CheckSharedFocus", CheckSharedFocus) {ParameterType = typeof(void)});
        }
        
        protected override void FillProperties(List<ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            list.Add(new ViewModelPropertyInfo(_SharingMenus, true, true, false, false));
        }
    }
}
