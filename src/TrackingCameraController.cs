using System;
using System.Collections.Generic;
using System.Linq;
using uFrame.IOC;
using UnityEngine;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using uFrame.Serialization;
using uFrame.Attributes;


namespace Draterex {
	public class CameraTrackCommand : ViewModelCommand {
		
		private WorldObjectViewModel _Argument;

		public WorldObjectViewModel Argument {
			get {
				return _Argument;
			}
			set {
				_Argument = value;
			}
		}

		

	}

	/// <summary>
	/// Derives from GameCameraController, so base.Initialize also runs InitializeGameCamera. A
	/// tracking camera therefore has all four commands wired and sits in both view model managers.
	/// </summary>
	public class TrackingCameraControllerBase : GameCameraController {
		
		private IViewModelManager _TrackingCameraViewModelManager;
		
		[Inject("TrackingCamera")]
        public IViewModelManager TrackingCameraViewModelManager {
			get { return  _TrackingCameraViewModelManager; }
			set { _TrackingCameraViewModelManager = value; }
		}
		
		public IEnumerable<TrackingCameraViewModel> TrackingCameraViewModels {
			get {
				return TrackingCameraViewModelManager.OfType<TrackingCameraViewModel>();
			}
		}
		
		public override void Setup() {
			base.Setup();
		}
		
		public override void Initialize(ViewModel viewModel) {
			base.Initialize(viewModel);
			InitializeTrackingCamera(((TrackingCameraViewModel)(viewModel)));
		}
		
		/// <summary>
		/// Create a new instance of the TrackingCameraViewModel
		/// </summary>
		/// <returns>The new instance of the TrackingCameraViewModel</returns>
		public virtual TrackingCameraViewModel CreateTrackingCamera() {
			return ((TrackingCameraViewModel)(Create(Guid.NewGuid().ToString())));
		}
		
		public override ViewModel CreateEmpty() {
			return new TrackingCameraViewModel(EventAggregator);
		}
		
		/// <summary>
		/// Virtual method used to Initalize a viewmodel.
		/// </summary>
		/// <param name="viewModel">The viewmodel that needs to be initialized.</param>
		public virtual void InitializeTrackingCamera(TrackingCameraViewModel viewModel) {
			// Only CameraTrack is wired here; LookAt and MoveCamera were wired by the base
			// initializer.
			viewModel.CameraTrack.Action = CameraTrackHandler;
			// Adding a created viewmodel to the corresponding view model manager
			this.TrackingCameraViewModelManager.Add(viewModel);
		}
		
		/// <summary>
		/// This virtual method is called when a ViewModel is disposed, we 
		/// </summary>
		/// <param name="viewModel">viewModel.</param>
		public override void DisposingViewModel( ViewModel viewModel) {
			// The base call removes the view model from the GameCamera manager; this line removes
			// it from the TrackingCamera manager.
			base.DisposingViewModel(viewModel);
			// removing the ViewModel from the ViewModelManager
			this.TrackingCameraViewModelManager.Remove(viewModel);
		}
		
		/// <summary>
		/// Default handler for the CameraTrack command
		/// </summary>
		/// <param name="command">The command containing information about the command invocation</param>
		public virtual void CameraTrackHandler(CameraTrackCommand command) {
			// A sender that is not a TrackingCameraViewModel reaches CameraTrack as null.
			this.CameraTrack(command.Sender as TrackingCameraViewModel, command.Argument);
		}
		
		public virtual void CameraTrack(TrackingCameraViewModel viewModel, WorldObjectViewModel arg) {
		}

	}
	
	public class GameCameraController : GameCameraControllerBase {
		
		public override void InitializeGameCamera(GameCameraViewModel viewModel) {
			base.InitializeGameCamera(viewModel);
		}
		
		public override void LookAt(GameCameraViewModel viewModel, UnityEngine.Vector3 arg) {
			base.LookAt(viewModel, arg);
		}
	}
	
	public class TrackingCameraController : TrackingCameraControllerBase {
		
		public override void InitializeTrackingCamera(TrackingCameraViewModel viewModel) {
			base.InitializeTrackingCamera(viewModel);
		}
		
		public override void CameraTrack(TrackingCameraViewModel viewModel, WorldObjectViewModel arg) {
			base.CameraTrack(viewModel, arg);
            // Set after the base hook runs; a null argument clears the target.
            viewModel.TrackingTarget = arg;
		}
	}
}
