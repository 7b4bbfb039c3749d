/*
 * Base view bound to a LoadingScreenViewModel. When IsLoading binding is enabled, Bind connects
 * the view model's IsLoading property to the IsLoadingChanged hook, using the serialized
 * only-when-changed flag.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

namespace Draterex
{
	/// <summary>
	/// Base view for the shared LoadingScreenViewModel; IsLoading goes to the IsLoadingChanged hook.
	/// </summary>
	public class LoadingScreenViewBase : uFrame.MVVM.ViewBase {
        
        [SerializeField]
        [FormerlySerializedAs("_IsLoadingonlyWhenChanged")]
        [HideInInspector]
        [UFGroup("IsLoading")]
        protected bool _IsLoadingOnlyWhenChanged;
        
        [UFToggleGroup("IsLoading")]
        [HideInInspector]
		public bool _BindIsLoading = true;
        
		public override string DefaultIdentifier { get { return "LoadingScreen"; } }
		
		public override Type ViewModelType { get { return typeof(LoadingScreenViewModel); } }
		
		public LoadingScreenViewModel LoadingScreen {
			get {
				// The view's view model object must be a LoadingScreenViewModel for this cast to
				// succeed.
				return ((LoadingScreenViewModel)(base.ViewModelObject));
			}
		}
		
		public override void Bind() {
			base.Bind();
			if (this._BindIsLoading) {
				// The binding is made only when _BindIsLoading is set. _IsLoadingOnlyWhenChanged
				// is passed through as the binding's flag.
				uFrame.MVVM.Bindings.ViewBindings.BindProperty(this, this.LoadingScreen.IsLoadingProperty, this.IsLoadingChanged, this._IsLoadingOnlyWhenChanged);
			}
		}
		
		/// <summary>
		/// Empty here; a subclass overrides it to react to each new IsLoading value.
		/// </summary>
		public virtual void IsLoadingChanged(bool arg1) {
		}
	}
}
