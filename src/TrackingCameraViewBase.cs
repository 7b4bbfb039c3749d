/*
 * Extends the game camera view with bindings for a tracking target and a position offset on a
 * TrackingCameraViewModel. The inspector supplies a view for the target, and InitializeViewModel
 * resolves it to its view model. Bind keeps all the camera bindings from the base and adds the two
 * new properties, each gated by its _Bind flag. ExecuteCameraTrack publishes a CameraTrack command
 * with this view's model as sender.
 */
namespace Draterex
{
    using UnityEngine;
    using System;
    using UnityEngine.UI;
    using uFrame.Kernel;
    using uFrame.Attributes;
    using uFrame.MVVM;
    using uFrame.MVVM.Services;
    using uFrame.IOC;
    using UniRx;
    using uFrame.MVVM.Bindings;
    using uFrame.Serialization;
    
    public class TrackingCameraViewBase : GameCameraView {
        
        /// <summary>
        /// The target is stored as a view, and its view model is looked up at initialization.
        /// </summary>
        [uFrame.Serialization.UFGroupAttribute("View Model Properties")]
        [UnityEngine.HideInInspector()]
        [UnityEngine.SerializeField()]
        public ViewBase _TrackingTarget;
        
        [UnityEngine.HideInInspector()]
        [uFrame.Serialization.UFGroupAttribute("View Model Properties")]
        [UnityEngine.SerializeField()]
        public UnityEngine.Vector3 _PositionOffset;
        
        /// <summary>
        /// These flags are passed to BindProperty as onlyWhenChanged. FormerlySerializedAs keeps
        /// values saved under the older names.
        /// </summary>
        [uFrame.Serialization.UFGroupAttribute("TrackingTarget")]
        [UnityEngine.HideInInspector()]
        [UnityEngine.Serialization.FormerlySerializedAs("_TrackingTargetonlyWhenChanged")]
        [UnityEngine.SerializeField()]
        protected bool _TrackingTargetOnlyWhenChanged;
        
        [uFrame.Serialization.UFGroupAttribute("PositionOffset")]
        [UnityEngine.Serialization.FormerlySerializedAs("_PositionOffsetonlyWhenChanged")]
        [UnityEngine.HideInInspector()]
        [UnityEngine.SerializeField()]
        protected bool _PositionOffsetOnlyWhenChanged;
        
        [uFrame.Serialization.UFToggleGroupAttribute("TrackingTarget")]
        [UnityEngine.HideInInspector()]
        public bool _BindTrackingTarget = true;

        [UnityEngine.HideInInspector()]
        [uFrame.Serialization.UFToggleGroupAttribute("PositionOffset")]
        public bool _BindPositionOffset = true;
        
        /// <summary>
        /// Unlike the base camera, this view returns the fixed identifier "TrackingCamera".
        /// </summary>
        public override string DefaultIdentifier {
            get {
                return "TrackingCamera";
            }
        }
        
        public override System.Type ViewModelType {
            get {
                return typeof(TrackingCameraViewModel);
            }
        }
        
        public TrackingCameraViewModel TrackingCamera {
            get {
                // Throws InvalidCastException if the bound view model is not a
                // TrackingCameraViewModel.
                return ((TrackingCameraViewModel)(ViewModelObject));
            }
        }
        
        protected override void InitializeViewModel(ViewModel model) {
            base.InitializeViewModel(model);
            TrackingCameraViewModel viewModel;
            viewModel = ((TrackingCameraViewModel)(model));
            // With no target view set, or one whose view model is not a WorldObjectViewModel, the
            // tracking target becomes null, and no tracking starts.
            viewModel.TrackingTarget = ((_TrackingTarget != null) 
                        ? ViewService.FetchViewModel(_TrackingTarget) as WorldObjectViewModel : null);
            viewModel.PositionOffset = _PositionOffset;
        }
        
        public override void Bind() {
            // Running the base Bind first keeps the camera's position, orientation, speed and
            // command bindings in place.
            base.Bind();
            if (_BindTrackingTarget) {
                this.BindProperty<WorldObjectViewModel>(TrackingCamera.TrackingTargetProperty, TrackingTargetChanged, _TrackingTargetOnlyWhenChanged);
            }
            if (_BindPositionOffset) {
                this.BindProperty<UnityEngine.Vector3>(TrackingCamera.PositionOffsetProperty, PositionOffsetChanged, _PositionOffsetOnlyWhenChanged);
            }
        }
        
        public virtual void TrackingTargetChanged(WorldObjectViewModel arg1) {
        }
        
        public virtual void PositionOffsetChanged(UnityEngine.Vector3 arg1) {
        }
        
        public virtual void ExecuteCameraTrack(CameraTrackCommand command) {
            command.Sender = TrackingCamera;
            TrackingCamera.CameraTrack.OnNext(command);
        }
        
        /// <summary>
        /// This overload wraps a world object in a new command, and the view model is always set as
        /// the sender.
        /// </summary>
        public virtual void ExecuteCameraTrack(WorldObjectViewModel arg) {
            var command = new CameraTrackCommand();
            command.Sender = TrackingCamera;
            command.Argument = arg;
            TrackingCamera.CameraTrack.OnNext(command);
        }
    }
}
