using uFrame.IOC;
using UnityEngine;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using uFrame.Serialization;
using uFrame.Attributes;
using uFrame.Kernel.Serialization;
using uFrame.Serialization.ViewModels;


namespace Draterex {
	public class CameraSystemLoaderBase : uFrame.Kernel.SystemLoader {
		
		private TrackingCameraViewModel _TrackingCamera;
		private GameCameraController _GameCameraController;
		private TrackingCameraController _TrackingCameraController;
		
		/// <summary>
		/// Gets the instance of the viewmodel inside of the container, or creates it if it isnt inside of the container.
		/// </summary>
		[Inject("TrackingCamera")]
		public virtual TrackingCameraViewModel TrackingCamera {
			get {
                // Created on first read and cached, so every read returns one shared instance.
                if (_TrackingCamera == null) {
                    _TrackingCamera = this.CreateViewModel<TrackingCameraViewModel>("TrackingCamera");
                }
                return _TrackingCamera;
			}
			// Assigned values are discarded, so the getter's own instance is always the one used.
			set {
			}
		}
		
		/// <summary>
		/// Gets the instance of GameCameraController inside of the container, or creates it if it isnt inside of the container.
		/// </summary>
		[Inject()]
		public virtual GameCameraController GameCameraController {
			get {
				if ((this._GameCameraController == null)) {
					// Built through the container rather than with new, and created only once.
					this._GameCameraController = Container.CreateInstance(typeof(GameCameraController)) as GameCameraController;
				}
				return this._GameCameraController;
			}
			set {
				this._GameCameraController = value;
			}
		}

		/// <summary>
		/// Gets the instance of TrackingCameraController inside of the container, or creates it if it isnt inside of the container.
		/// </summary>
		[Inject()]
		public virtual TrackingCameraController TrackingCameraController {
			get {
				if ((this._TrackingCameraController == null)) {
					this._TrackingCameraController = Container.CreateInstance(typeof(TrackingCameraController)) as TrackingCameraController;
				}
				return this._TrackingCameraController;
			}
			set {
				this._TrackingCameraController = value;
			}
		}
		
		/// <summary>
		/// Each view model manager is registered before its controller. The shared TrackingCamera
		/// instance is registered last, under the name "TrackingCamera".
		/// </summary>
		public override void Load() {
			Container.RegisterViewModelManager<GameCameraViewModel>(new ViewModelManager<GameCameraViewModel>());
			Container.RegisterController<GameCameraController>(this.GameCameraController);
			Container.RegisterViewModelManager<TrackingCameraViewModel>(new ViewModelManager<TrackingCameraViewModel>());
			Container.RegisterController<TrackingCameraController>(this.TrackingCameraController);
			// Reading TrackingCamera here creates the instance if nothing has read it yet.
			Container.RegisterViewModel<TrackingCameraViewModel>(TrackingCamera,"TrackingCamera");
		}
	}
	
	public class CameraSystemLoader : CameraSystemLoaderBase {
		
		public override void Load() {
			base.Load();
		}
	}
}
