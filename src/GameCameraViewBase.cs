/*
 * Connects a camera view to its GameCameraViewModel. Serialized inspector fields supply the
 * starting values of the view model's properties. Bind subscribes virtual handlers to property
 * changes and to the LookAt and MoveCamera commands, each gated by a _Bind flag. The Execute
 * methods push a command into the view model's stream with this view's model as sender, so the
 * bound handlers see commands from this view exactly as they see commands from anywhere else.
 * Subclasses override the handlers to react.
 */
namespace Draterex
{
    using UnityEngine;
    using UnityEngine.UI;
    using uFrame.Kernel;
    using uFrame.Attributes;
    using uFrame.MVVM;
    using uFrame.MVVM.Services;
    using uFrame.IOC;
    using UniRx;
    using uFrame.MVVM.Bindings;
    using System;
    using uFrame.Serialization;
    
    public class GameCameraViewBase : ViewBase {
        
        /// <summary>
        /// This field and the four below seed the view model's properties in InitializeViewModel.
        /// </summary>
        [UnityEngine.SerializeField()]
        [uFrame.Serialization.UFGroupAttribute("View Model Properties")]
        [UnityEngine.HideInInspector()]
        public UnityEngine.Vector3 _Position;
        
        [UnityEngine.SerializeField()]
        [UnityEngine.HideInInspector()]
        [uFrame.Serialization.UFGroupAttribute("View Model Properties")]
        public UnityEngine.Quaternion _Orientation;
        
        [uFrame.Serialization.UFGroupAttribute("View Model Properties")]
        [UnityEngine.SerializeField()]
        [UnityEngine.HideInInspector()]
        public UnityEngine.Vector3 _LookAtOffset;
        
        [UnityEngine.SerializeField()]
        [UnityEngine.HideInInspector()]
        [uFrame.Serialization.UFGroupAttribute("View Model Properties")]
        public float _MaxTurnSpeed;
        
        [UnityEngine.HideInInspector()]
        [UnityEngine.SerializeField()]
        [uFrame.Serialization.UFGroupAttribute("View Model Properties")]
        public float _MaxMoveSpeed;
        
        /// <summary>
        /// These flags are passed to BindProperty as its onlyWhenChanged argument for the matching
        /// property. FormerlySerializedAs keeps values saved under the older lower-case names.
        /// </summary>
        [UnityEngine.SerializeField()]
        [uFrame.Serialization.UFGroupAttribute("Position")]
        [UnityEngine.Serialization.FormerlySerializedAs("_PositiononlyWhenChanged")]
        [UnityEngine.HideInInspector()]
        protected bool _PositionOnlyWhenChanged;
        
        [UnityEngine.Serialization.FormerlySerializedAs("_OrientationonlyWhenChanged")]
        [UnityEngine.HideInInspector()]
        [UnityEngine.SerializeField()]
        [uFrame.Serialization.UFGroupAttribute("Orientation")]
        protected bool _OrientationOnlyWhenChanged;
        
        [uFrame.Serialization.UFGroupAttribute("LookAtOffset")]
        [UnityEngine.SerializeField()]
        [UnityEngine.HideInInspector()]
        [UnityEngine.Serialization.FormerlySerializedAs("_LookAtOffsetonlyWhenChanged")]
        protected bool _LookAtOffsetOnlyWhenChanged;
        
        [UnityEngine.HideInInspector()]
        [uFrame.Serialization.UFGroupAttribute("MaxMoveSpeed")]
        [UnityEngine.Serialization.FormerlySerializedAs("_MaxMoveSpeedonlyWhenChanged")]
        [UnityEngine.SerializeField()]
        protected bool _MaxMoveSpeedOnlyWhenChanged;
        
        [uFrame.Serialization.UFGroupAttribute("MaxTurnSpeed")]
        [UnityEngine.SerializeField()]
        [UnityEngine.HideInInspector()]
        [UnityEngine.Serialization.FormerlySerializedAs("_MaxTurnSpeedonlyWhenChanged")]
        protected bool _MaxTurnSpeedOnlyWhenChanged;
        
        /// <summary>
        /// Each _Bind flag defaults to true; clearing one in the inspector leaves that property or
        /// command unbound in Bind.
        /// </summary>
        [UnityEngine.HideInInspector()]
        [uFrame.Serialization.UFToggleGroupAttribute("Position")]
        public bool _BindPosition = true;
        
        [UFToggleGroup("Orientation")]
        [UnityEngine.HideInInspector()]
        public bool _BindOrientation = true;
        
        [UnityEngine.HideInInspector()]
        [uFrame.Serialization.UFToggleGroupAttribute("LookAt")]
        public bool _BindLookAt = true;
        
        [uFrame.Serialization.UFToggleGroupAttribute("MoveCamera")]
        [UnityEngine.HideInInspector()]
        public bool _BindMoveCamera = true;

        [UFToggleGroup("LookAtOffset")]
        [UnityEngine.HideInInspector()]
        public bool _BindLookAtOffset = true;

        [UnityEngine.HideInInspector()]
        [uFrame.Serialization.UFToggleGroupAttribute("MaxMoveSpeed")]
        public bool _BindMaxMoveSpeed = true;
        
        [uFrame.Serialization.UFToggleGroupAttribute("MaxTurnSpeed")]
        [UnityEngine.HideInInspector()]
        public bool _BindMaxTurnSpeed = true;

        public override string DefaultIdentifier {
            get {
                return base.DefaultIdentifier;
            }
        }
        
        /// <summary>
        /// Declares GameCameraViewModel as the view model type this view expects.
        /// </summary>
        public override System.Type ViewModelType {
            get {
                return typeof(GameCameraViewModel);
            }
        }
        
        public GameCameraViewModel GameCamera {
            get {
                // Throws InvalidCastException if the bound view model is not a
                // GameCameraViewModel.
                return ((GameCameraViewModel)(ViewModelObject));
            }
        }
        
        /// <summary>
        /// The base initialization runs first, and the inspector values are copied afterwards.
        /// </summary>
        protected override void InitializeViewModel(ViewModel model) {
            base.InitializeViewModel(model);
            GameCameraViewModel viewModel;
            viewModel = ((GameCameraViewModel)(model));
            viewModel.Position = _Position;
            viewModel.Orientation = _Orientation;
            viewModel.LookAtOffset = _LookAtOffset;
            viewModel.MaxTurnSpeed = _MaxTurnSpeed;
            viewModel.MaxMoveSpeed = _MaxMoveSpeed;
        }
        
        /// <summary>
        /// Bind runs after the view model is initialized, so each handler starts from the seeded
        /// values.
        /// </summary>
        public override void Bind() {
            base.Bind();
            if (_BindPosition) {
                this.BindProperty<UnityEngine.Vector3>(GameCamera.PositionProperty, PositionChanged, _PositionOnlyWhenChanged);
            }
            if (_BindOrientation) {
                this.BindProperty<UnityEngine.Quaternion>(GameCamera.OrientationProperty, OrientationChanged, _OrientationOnlyWhenChanged);
            }
            if (_BindLookAt) {
                // Commands are bound with BindCommandExecuted, so their handlers run each time the
                // command executes, not on a property change.
                ViewBindings.BindCommandExecuted<LookAtCommand>(this, GameCamera.LookAt, LookAtExecuted);
            }
            if (_BindMoveCamera) {
                ViewBindings.BindCommandExecuted<MoveCameraCommand>(this, GameCamera.MoveCamera, MoveCameraExecuted);
            }
            if (_BindLookAtOffset) {
                this.BindProperty<UnityEngine.Vector3>(GameCamera.LookAtOffsetProperty, LookAtOffsetChanged, _LookAtOffsetOnlyWhenChanged);
            }
            if (_BindMaxMoveSpeed) {
                this.BindProperty<float>(GameCamera.MaxMoveSpeedProperty, MaxMoveSpeedChanged, _MaxMoveSpeedOnlyWhenChanged);
            }
            if (_BindMaxTurnSpeed) {
                this.BindProperty<float>(GameCamera.MaxTurnSpeedProperty, MaxTurnSpeedChanged, _MaxTurnSpeedOnlyWhenChanged);
            }
        }
        
        /// <summary>
        /// These handlers are empty here; a subclass overrides the ones it needs.
        /// </summary>
        public virtual void PositionChanged(UnityEngine.Vector3 arg1) {
        }
        
        public virtual void OrientationChanged(UnityEngine.Quaternion arg1) {
        }
        
        public virtual void LookAtExecuted(LookAtCommand command) {
        }
        
        public virtual void MoveCameraExecuted(MoveCameraCommand command) {
        }
        
        public virtual void LookAtOffsetChanged(UnityEngine.Vector3 arg1) {
        }
        
        public virtual void MaxMoveSpeedChanged(float arg1) {
        }
        
        public virtual void MaxTurnSpeedChanged(float arg1) {
        }
        
        /// <summary>
        /// This overload takes a prepared command but overwrites its Sender with this view's model
        /// before publishing it.
        /// </summary>
        public virtual void ExecuteLookAt(LookAtCommand command) {
            command.Sender = GameCamera;
            GameCamera.LookAt.OnNext(command);
        }
        
        public virtual void ExecuteMoveCamera(MoveCameraCommand command) {
            command.Sender = GameCamera;
            GameCamera.MoveCamera.OnNext(command);
        }
        
        /// <summary>
        /// This overload builds the command from a point, so callers need not create a
        /// LookAtCommand themselves.
        /// </summary>
        public virtual void ExecuteLookAt(UnityEngine.Vector3 arg) {
            var command = new LookAtCommand();
            command.Sender = GameCamera;
            command.Argument = arg;
            GameCamera.LookAt.OnNext(command);
        }
        
        /// <summary>
        /// Publishing the command through MoveCamera reaches MoveCameraExecuted, provided
        /// _BindMoveCamera was set when Bind ran.
        /// </summary>
        public virtual void ExecuteMoveCamera(UnityEngine.Vector3 arg) {
            var command = new MoveCameraCommand();
            command.Sender = GameCamera;
            command.Argument = arg;
            GameCamera.MoveCamera.OnNext(command);
        }
    }
}
