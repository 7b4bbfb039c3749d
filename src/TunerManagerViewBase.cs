/*
 * Connects a Unity view to a TunerDataManagerViewModel carrying a single integer, TunerProgress.
 * The serialized value seeds the model at initialization, and Bind routes later values to the
 * overridable TunerProgressChanged when its toggle is set.
 */
namespace Draterex
{
    using System;
    using uFrame.Kernel;
    using uFrame.MVVM;
    using uFrame.MVVM.Bindings;
    
    
    public class TunerManagerViewBase : ViewBase
    {
        
        [UnityEngine.SerializeField()]
        [UnityEngine.HideInInspector()]
        [UFGroup("View Model Properties")]
        public int _TunerProgress;
        
        [UnityEngine.Serialization.FormerlySerializedAsAttribute("_TunerProgressonlyWhenChanged")]
        [UnityEngine.SerializeField()]
        [UnityEngine.HideInInspector()]
        [UFGroup("TunerProgress")]
        protected bool _TunerProgressOnlyWhenChanged;
        
        [UFToggleGroup("TunerProgress")]
        [UnityEngine.HideInInspector()]
        public bool _BindTunerProgress = true;
        
        public override System.String DefaultIdentifier
        {
            get
            {
                return base.DefaultIdentifier;
            }
        }
        
        public override Type ViewModelType
        {
            get
            {
                return typeof(TunerDataManagerViewModel);
            }
        }
        
        public TunerDataManagerViewModel TunerDataManager
        {
            get
            {
                return ((TunerDataManagerViewModel)(ViewModelObject));
            }
        }
        
        protected override void InitializeViewModel(ViewModel model)
        {
            base.InitializeViewModel(model);
            var tunerDataManager = ((TunerDataManagerViewModel)(model));
            // Runs after base initialization and replaces the model's TunerProgress with the
            // component's value. An unset serialized int is 0.
            tunerDataManager.TunerProgress = this._TunerProgress;
        }
        
        /// <summary>
        /// If _BindTunerProgress is false, only base binding happens and TunerProgressChanged is
        /// never hooked up here.
        /// </summary>
        public override void Bind()
        {
            base.Bind();
            if (this._BindTunerProgress)
            {
                this.BindProperty(this.TunerDataManager.TunerProgressProperty, this.TunerProgressChanged, this._TunerProgressOnlyWhenChanged);
            }
        }
        
        /// <summary>
        /// Empty; subclasses override it to show progress.
        /// </summary>
        public virtual void TunerProgressChanged(int arg1)
        {
        }
    }
}
