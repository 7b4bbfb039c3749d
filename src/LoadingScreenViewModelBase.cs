/*
 * Holds one bool property, IsLoading. The property object is created in Bind, saved and restored
 * under the key "IsLoading", and listed for the framework through FillProperties.
 */
using System.Collections.Generic;
using uFrame.MVVM;
using UniRx;
using uFrame.Kernel;
namespace Draterex
{
    /// <summary>
    /// Whether the loading screen shows.
    /// </summary>
    public class LoadingScreenViewModelBase : ViewModel
    {
        private P<bool> _IsLoadingProperty;
        
        public LoadingScreenViewModelBase(IEventAggregator aggregator) : 
                base(aggregator)
        {
        }
        
        public virtual P<bool> IsLoadingProperty
        {
            get
            {
                return _IsLoadingProperty;
            }
            set
            {
                _IsLoadingProperty = value;
            }
        }
        
        public virtual bool IsLoading
        {
            get
            {
                // IsLoading reads and writes go through IsLoadingProperty, which is null until
                // Bind has run, so IsLoading must not be used before binding.
                return IsLoadingProperty.Value;
            }
            set
            {
                IsLoadingProperty.Value = value;
            }
        }
        
        public override void Bind()
        {
            base.Bind();
            // Bind creates the property under the name "IsLoading", replacing any property set
            // before.
            _IsLoadingProperty = new P<bool>(this, "IsLoading");
        }
        
        public override void Read(ISerializerStream stream)
        {
            base.Read(stream);
            // Read assigns through IsLoading and so also depends on Bind having run first.
            this.IsLoading = stream.DeserializeBool("IsLoading");
        }
        
        public override void Write(ISerializerStream stream)
        {
            base.Write(stream);
            stream.SerializeBool("IsLoading", this.IsLoading);
        }
        
        protected override void FillCommands(List<ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
        }
        
        protected override void FillProperties(List<ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            // The list gets the same property instance that Bind created.
            list.Add(new ViewModelPropertyInfo(_IsLoadingProperty, false, false, false, false));
        }
    }
}
