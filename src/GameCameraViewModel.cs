/*
 * Holds the observable state of a game camera: position, orientation, look-at offset, and maximum
 * turn and move speeds, plus the LookAt and MoveCamera commands. Bind creates each reactive
 * property and signal. Every plain property wrapper reads or writes the Value of its reactive
 * counterpart, so none of them can be used before Bind has run. The Execute methods push a command
 * carrying a Vector3 into its signal, where GameCameraController's handlers receive it. Read and
 * Write persist the five values under fixed keys.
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
	/// <summary>
	/// Holds all the members. GameCameraViewModel adds only a constructor, and
	/// TrackingCameraViewModelBase extends that concrete type.
	/// </summary>
	public class GameCameraViewModelBase : uFrame.MVVM.ViewModel {
		
		/// <summary>
		/// These backing fields stay null until Bind assigns them.
		/// </summary>
		private uFrame.MVVM.P<UnityEngine.Vector3> _PositionProperty;
		
		private uFrame.MVVM.P<UnityEngine.Quaternion> _OrientationProperty;
		
		private uFrame.MVVM.P<UnityEngine.Vector3> _LookAtOffsetProperty;
		
		private uFrame.MVVM.P<float> _MaxTurnSpeedProperty;
		
		private uFrame.MVVM.P<float> _MaxMoveSpeedProperty;
		
		private uFrame.MVVM.Signal<LookAtCommand> _LookAt;
		
		private uFrame.MVVM.Signal<MoveCameraCommand> _MoveCamera;

		/// <summary>
		/// The constructor for GameCameraViewModel
		/// </summary>
		/// <param name="aggregator">The EventAggregator, which is used for Commands/Events</param>
		public GameCameraViewModelBase(IEventAggregator aggregator)
                    : base(aggregator) {
		}
		
		/// <summary>
		/// The setter replaces the reactive property object itself, not its value. Bindings made
		/// against the old object keep pointing at that old object.
		/// </summary>
		public virtual uFrame.MVVM.P<UnityEngine.Vector3> PositionProperty {
			get {
				return _PositionProperty;
			}
			set {
				_PositionProperty = value;
			}
		}
		
		public virtual uFrame.MVVM.P<UnityEngine.Quaternion> OrientationProperty {
			get {
				return _OrientationProperty;
			}
			set {
				_OrientationProperty = value;
			}
		}
		
		public virtual uFrame.MVVM.P<UnityEngine.Vector3> LookAtOffsetProperty {
			get {
				return _LookAtOffsetProperty;
			}
			set {
				_LookAtOffsetProperty = value;
			}
		}
		
		public virtual uFrame.MVVM.P<float> MaxTurnSpeedProperty {
			get {
				return _MaxTurnSpeedProperty;
			}
			set {
				_MaxTurnSpeedProperty = value;
			}
		}
		
		public virtual uFrame.MVVM.P<float> MaxMoveSpeedProperty {
			get {
				return _MaxMoveSpeedProperty;
			}
			set {
				_MaxMoveSpeedProperty = value;
			}
		}

		/// <summary>
		/// Syncs/Provides wrapper for PositionProperty.Value
		/// </summary>		
		public virtual UnityEngine.Vector3 Position {
			// Dereferences PositionProperty, so reading this before Bind throws a
			// NullReferenceException.
			get {
				return this.PositionProperty.Value;
			}
			set {
				this.PositionProperty.Value = value;
			}
		}

		/// <summary>
		/// Syncs/Provides wrapper for OrientationProperty.Value
		/// </summary>		
		public virtual UnityEngine.Quaternion Orientation {
			get {
				return this.OrientationProperty.Value;
			}
			set {
				this.OrientationProperty.Value = value;
			}
		}

		/// <summary>
		/// Syncs/Provides wrapper for LookAtOffsetProperty.Value
		/// </summary>		
		public virtual UnityEngine.Vector3 LookAtOffset {
			get {
				return this.LookAtOffsetProperty.Value;
			}
			set {
				this.LookAtOffsetProperty.Value = value;
			}
		}

		/// <summary>
		/// Syncs/Provides wrapper for MaxTurnSpeedProperty.Value
		/// </summary>		
		public virtual float MaxTurnSpeed {
			get {
				return this.MaxTurnSpeedProperty.Value;
			}
			set {
				this.MaxTurnSpeedProperty.Value = value;
			}
		}

		/// <summary>
		/// Syncs/Provides wrapper for MaxMoveSpeedProperty.Value
		/// </summary>		
		public virtual float MaxMoveSpeed {
			get {
				return this.MaxMoveSpeedProperty.Value;
			}
			set {
				this.MaxMoveSpeedProperty.Value = value;
			}
		}
		
		/// <summary>
		/// The controller assigns LookAt.Action to its handler during initialization. Replacing the
		/// signal here leaves the new signal without that handler.
		/// </summary>
		public virtual uFrame.MVVM.Signal<LookAtCommand> LookAt {
			get {
				return _LookAt;
			}
			set {
				_LookAt = value;
			}
		}
		
		public virtual uFrame.MVVM.Signal<MoveCameraCommand> MoveCamera {
			get {
				return _MoveCamera;
			}
			set {
				_MoveCamera = value;
			}
		}
		
		/// <summary>
		/// Where properties and commands are instantiated
		/// </summary>
		public override void Bind() {
			base.Bind();
			// Signals are created before the properties, and each one receives this view model as
			// its owner.
			this.LookAt = new uFrame.MVVM.Signal<LookAtCommand>(this);
			this.MoveCamera = new uFrame.MVVM.Signal<MoveCameraCommand>(this);
			// These property names match the keys used in Read and Write.
			this._PositionProperty = new uFrame.MVVM.P<UnityEngine.Vector3>(this, "Position");
			this._OrientationProperty = new uFrame.MVVM.P<UnityEngine.Quaternion>(this, "Orientation");
			this._LookAtOffsetProperty = new uFrame.MVVM.P<UnityEngine.Vector3>(this, "LookAtOffset");
			this._MaxTurnSpeedProperty = new uFrame.MVVM.P<float>(this, "MaxTurnSpeed");
			this._MaxMoveSpeedProperty = new uFrame.MVVM.P<float>(this, "MaxMoveSpeed");
		}
		
		public virtual void ExecuteLookAt(UnityEngine.Vector3 argument) {
			// The controller's LookAtHandler casts command.Sender back to GameCameraViewModel and
			// calls LookAt with Argument. In the shown controllers, LookAt does nothing further.
			LookAt.OnNext(new LookAtCommand() {Argument = argument});
		}
		
		public virtual void ExecuteMoveCamera(UnityEngine.Vector3 argument) {
			MoveCamera.OnNext(new MoveCameraCommand() {Argument = argument});
		}
		
		/// <summary>
		/// Reads the keys in the same order Write uses. Values go through the wrapper setters into
		/// the reactive properties, so Bind must have run first.
		/// </summary>
		public override void Read( ISerializerStream stream) {
			base.Read(stream);
			Position = stream.DeserializeVector3("Position");
			Orientation = stream.DeserializeQuaternion("Orientation");
			LookAtOffset = stream.DeserializeVector3("LookAtOffset");
			MaxTurnSpeed = stream.DeserializeFloat("MaxTurnSpeed");
			MaxMoveSpeed = stream.DeserializeFloat("MaxMoveSpeed");
		}
		
		public override void Write( ISerializerStream stream) {
			base.Write(stream);
			// These keys must stay identical to those in Read. Renaming one here without changing
			// Read breaks the round trip for that value.
			stream.SerializeVector3("Position", Position);
			stream.SerializeQuaternion("Orientation", Orientation);
			stream.SerializeVector3("LookAtOffset", LookAtOffset);
			stream.SerializeFloat("MaxTurnSpeed", MaxTurnSpeed);
			stream.SerializeFloat("MaxMoveSpeed", MaxMoveSpeed);
		}
		
		/// <summary>
		/// This method is used to rehydrate the ViewModel with implemented commands.
		/// </summary>
		protected override void FillCommands(List<ViewModelCommandInfo> list) {
			base.FillCommands(list);
			// Both commands take a Vector3, which is recorded as ParameterType.
			list.Add(new ViewModelCommandInfo("LookAt", LookAt) { ParameterType = typeof(UnityEngine.Vector3) });
			list.Add(new ViewModelCommandInfo("MoveCamera", MoveCamera) { ParameterType = typeof(UnityEngine.Vector3) });
		}
		
		/// <summary>
		/// This method is used to rehydrate the complex properties
		/// </summary>
		protected override void FillProperties(List<ViewModelPropertyInfo> list) {
			base.FillProperties(list);
			// All five properties are registered with the same flags. TrackingCameraViewModelBase
			// sets the first flag differently for its view-model-typed property.
			list.Add(new ViewModelPropertyInfo(this._PositionProperty, false, false, false, false));
			list.Add(new ViewModelPropertyInfo(this._OrientationProperty, false, false, false, false));
			list.Add(new ViewModelPropertyInfo(this._LookAtOffsetProperty, false, false, false, false));
			list.Add(new ViewModelPropertyInfo(this._MaxTurnSpeedProperty, false, false, false, false));
			list.Add(new ViewModelPropertyInfo(this._MaxMoveSpeedProperty, false, false, false, false));
		}
	}
	
	/// <summary>
	/// Concrete type that GameCameraController's CreateEmpty builds with the event aggregator.
	/// </summary>
	public class GameCameraViewModel : GameCameraViewModelBase {
		
		/// <summary>
		/// The constructor for GameCameraViewModel
		/// </summary>
		/// <param name="aggregator">The EventAggregator, which is used for Commands/Events</param>
		public GameCameraViewModel(IEventAggregator aggregator)
                    : base(aggregator) {
		}
	}
}
