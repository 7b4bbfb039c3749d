/*
 * Extends the game camera view model with a tracked world object, a position offset and a
 * CameraTrack command. Bind runs the base Bind first and then creates these three members, so both
 * the inherited wrappers and the new ones work afterwards. ExecuteCameraTrack sends a
 * WorldObjectViewModel through CameraTrack, and TrackingCameraController's CameraTrack stores it
 * as TrackingTarget. Serialization appends to the base fields and writes the target object only
 * when the stream deep-serializes.
 */
using System.Collections.Generic;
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
	public class TrackingCameraViewModelBase : GameCameraViewModel {
		
		/// <summary>
		/// Holds a reference to another view model rather than a value type, which is why Read,
		/// Write and FillProperties treat it separately.
		/// </summary>
		private uFrame.MVVM.P<WorldObjectViewModel> _TrackingTargetProperty;
		
		private uFrame.MVVM.P<UnityEngine.Vector3> _PositionOffsetProperty;
		
		private uFrame.MVVM.Signal<CameraTrackCommand> _CameraTrack;

		/// <summary>
		/// The constructor for TrackingCameraViewModel
		/// </summary>
		/// <param name="aggregator">The EventAggregator, which is used for Commands/Events</param>
		public TrackingCameraViewModelBase(IEventAggregator aggregator)
                    : base(aggregator) {
		}
		
		public virtual uFrame.MVVM.P<WorldObjectViewModel> TrackingTargetProperty {
			get {
				return _TrackingTargetProperty;
			}
			set {
				_TrackingTargetProperty = value;
			}
		}
		
		public virtual uFrame.MVVM.P<UnityEngine.Vector3> PositionOffsetProperty {
			get {
				return _PositionOffsetProperty;
			}
			set {
				_PositionOffsetProperty = value;
			}
		}

		/// <summary>
		/// Syncs/Provides wrapper for TrackingTargetProperty.Value
		/// </summary>		
		public virtual WorldObjectViewModel TrackingTarget {
			// Throws until Bind has created TrackingTargetProperty.
			get {
				return this.TrackingTargetProperty.Value;
			}
			set {
				this.TrackingTargetProperty.Value = value;
			}
		}

		/// <summary>
		/// Syncs/Provides wrapper for PositionOffsetProperty.Value
		/// </summary>		
		public virtual UnityEngine.Vector3 PositionOffset {
			get {
				return this.PositionOffsetProperty.Value;
			}
			set {
				this.PositionOffsetProperty.Value = value;
			}
		}
		
		public virtual uFrame.MVVM.Signal<CameraTrackCommand> CameraTrack {
			get {
				return _CameraTrack;
			}
			set {
				_CameraTrack = value;
			}
		}
		
		/// <summary>
		/// Where properties and commands are instantiated
		/// </summary>
		public override void Bind() {
			// Calling base.Bind first creates the camera properties and commands this class
			// inherits.
			base.Bind();
			this.CameraTrack = new uFrame.MVVM.Signal<CameraTrackCommand>(this);
			this._TrackingTargetProperty = new uFrame.MVVM.P<WorldObjectViewModel>(this, "TrackingTarget");
			this._PositionOffsetProperty = new uFrame.MVVM.P<UnityEngine.Vector3>(this, "PositionOffset");
		}
		
		public virtual void ExecuteCameraTrack(WorldObjectViewModel argument) {
			// The argument may be null; the shown controller assigns it to TrackingTarget
			// unchanged.
			CameraTrack.OnNext(new CameraTrackCommand() {Argument = argument});
		}
		
		public override void Read( ISerializerStream stream) {
			base.Read(stream);
			// Read and Write share the DeepSerialize guard, so a stream written without the target
			// is not asked for it when read. PositionOffset is always read, after the inherited
			// values.
			if (stream.DeepSerialize) {
				TrackingTarget = stream.DeserializeObject<WorldObjectViewModel>("TrackingTarget");
			}
			PositionOffset = stream.DeserializeVector3("PositionOffset");
		}
		
		public override void Write( ISerializerStream stream) {
			base.Write(stream);
			if (stream.DeepSerialize) {
				stream.SerializeObject("TrackingTarget", TrackingTarget);
			}
			stream.SerializeVector3("PositionOffset", PositionOffset);
		}
		
		/// <summary>
		/// This method is used to rehydrate the ViewModel with implemented commands.
		/// </summary>
		protected override void FillCommands(List<ViewModelCommandInfo> list) {
			base.FillCommands(list);
			list.Add(new ViewModelCommandInfo("CameraTrack", CameraTrack) { ParameterType = typeof(WorldObjectViewModel) });
		}
		
		/// <summary>
		/// This method is used to rehydrate the complex properties
		/// </summary>
		protected override void FillProperties(List<ViewModelPropertyInfo> list) {
			base.FillProperties(list);
			// TrackingTarget is the only entry with the first flag set to true, which matches its
			// view-model type.
			list.Add(new ViewModelPropertyInfo(this._TrackingTargetProperty, true, false, false, false));
			list.Add(new ViewModelPropertyInfo(this._PositionOffsetProperty, false, false, false, false));
		}
	}
	
	/// <summary>
	/// Concrete type that TrackingCameraController's CreateEmpty builds, and that the system loader
	/// registers under the name TrackingCamera.
	/// </summary>
	public class TrackingCameraViewModel : TrackingCameraViewModelBase {
		
		/// <summary>
		/// The constructor for TrackingCameraViewModel
		/// </summary>
		/// <param name="aggregator">The EventAggregator, which is used for Commands/Events</param>
		public TrackingCameraViewModel(IEventAggregator aggregator)
                    : base(aggregator) {
		}
	}
}
