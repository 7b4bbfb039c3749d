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
	public class LookAtCommand : ViewModelCommand {
		
		private UnityEngine.Vector3 _Argument;

		public UnityEngine.Vector3 Argument {
			get {
				return _Argument;
			}
			set {
				_Argument = value;
			}
		}

		

	}
	
	public class MoveCameraCommand : ViewModelCommand {
		
		private UnityEngine.Vector3 _Argument;

		public UnityEngine.Vector3 Argument {
			get {
				return _Argument;
			}
			set {
				_Argument = value;
			}
		}

		

	}

	/// <summary>
	/// Connects the LookAt and MoveCamera commands to handlers and keeps the GameCamera view model
	/// manager in step with created and disposed view models.
	/// </summary>
	public class GameCameraControllerBase : Controller {
		
		private IViewModelManager _GameCameraViewModelManager;
		
		private TrackingCameraViewModel _TrackingCamera;
		
		[Inject("GameCamera")]
        public IViewModelManager GameCameraViewModelManager {
			get { return  _GameCameraViewModelManager; }
			set { _GameCameraViewModelManager = value; }
		}
		
		[Inject("TrackingCamera")]
        public TrackingCameraViewModel TrackingCamera {
			get { return  _TrackingCamera; }
			set { _TrackingCamera = value; }
		}
		
		/// <summary>
		/// Filters the manager's contents by type; yields nothing when the manager is empty.
		/// </summary>
		public IEnumerable<GameCameraViewModel> GameCameraViewModels {
			get {
				return GameCameraViewModelManager.OfType<GameCameraViewModel>();
			}
		}
		
		public override void Setup() {
			base.Setup();
		}
		
		public override void Initialize(ViewModel viewModel) {
			base.Initialize(viewModel);
			// Tracking camera view models derive from GameCameraViewModel, so this cast also
			// succeeds for them.
			InitializeGameCamera(((GameCameraViewModel)(viewModel)));
		}
		
		/// <summary>
		/// Create a new instance of the GameCameraViewModel
		/// </summary>
		/// <returns>The new instance of the GameCameraViewModel</returns>
		public virtual GameCameraViewModel CreateGameCamera() {
			// A new Guid string gives each created camera a distinct identifier.
			return ((GameCameraViewModel)(Create(Guid.NewGuid().ToString())));
		}
		
		public override ViewModel CreateEmpty() {
			return new GameCameraViewModel(EventAggregator);
		}
		
		/// <summary>
		/// Virtual method used to Initalize a viewmodel.
		/// </summary>
		/// <param name="viewModel">The viewmodel that needs to be initialized.</param>
		public virtual void InitializeGameCamera(GameCameraViewModel viewModel) {
			// The handlers call the virtual LookAt and MoveCamera, which subclasses override for
			// the actual behaviour.
			viewModel.LookAt.Action = LookAtHandler;
			viewModel.MoveCamera.Action = MoveCameraHandler;
			// Adding a created viewmodel to the corresponding view model manager
			this.GameCameraViewModelManager.Add(viewModel);
		}
		
		/// <summary>
		/// This virtual method is called when a ViewModel is disposed, we 
		/// </summary>
		/// <param name="viewModel">viewModel.</param>
		public override void DisposingViewModel( ViewModel viewModel) {
			base.DisposingViewModel(viewModel);
			// removing the ViewModel from the ViewModelManager
			this.GameCameraViewModelManager.Remove(viewModel);
		}
		
		/// <summary>
		/// Default handler for the LookAt command
		/// </summary>
		/// <param name="command">The command containing information about the command invocation</param>
		public virtual void LookAtHandler(LookAtCommand command) {
			// The as-cast yields null when the sender is not a GameCameraViewModel, and LookAt
			// then receives null.
			this.LookAt(command.Sender as GameCameraViewModel, command.Argument);
		}
		
		/// <summary>
		/// Default handler for the MoveCamera command
		/// </summary>
		/// <param name="command">The command containing information about the command invocation</param>
		public virtual void MoveCameraHandler(MoveCameraCommand command) {
			this.MoveCamera(command.Sender as GameCameraViewModel, command.Argument);
		}
		
		/// <summary>
		/// Empty hooks: nothing happens until a subclass overrides them.
		/// </summary>
		public virtual void LookAt(GameCameraViewModel viewModel, UnityEngine.Vector3 arg) {
		}

		public virtual void MoveCamera(GameCameraViewModel viewModel, UnityEngine.Vector3 arg) {
		}

	}
}
