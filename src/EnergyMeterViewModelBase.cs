/*
 * Observable state of the energy meter: energy left, the maximum, a gained flag and the seconds
 * until the next gain, each held in a P<T>. Bind creates these property objects, and the plain
 * accessors read and write their Value, so Bind must run before any accessor, Read or
 * FillProperties use. Read and Write move the same four keys through a serializer stream in
 * matching order.
 */
using System.Collections.Generic;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using uFrame.Kernel;
using uFrame.IOC;

// ReSharper disable once CheckNamespace
namespace Draterex {
	public class EnergyMeterViewModelBase : uFrame.MVVM.ViewModel {
		private uFrame.MVVM.P<int> _EnergyLeftProperty;
		
		private uFrame.MVVM.P<int> _EnergyMaxProperty;
		
		private uFrame.MVVM.P<bool> _EnergyGainedProperty;
		
		private uFrame.MVVM.P<int> _TimeUntilGainProperty;
		
		public EnergyMeterViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : 
				base(aggregator) {
		}
		
		/// <summary>
		/// The property object itself can be replaced through this setter, and the EnergyLeft
		/// accessor goes through whichever object is current.
		/// </summary>
		public virtual uFrame.MVVM.P<int> EnergyLeftProperty {
			get {
				return this._EnergyLeftProperty;
			}
			set {
				this._EnergyLeftProperty = value;
			}
		}
		
		public virtual uFrame.MVVM.P<int> EnergyMaxProperty {
			get {
				return this._EnergyMaxProperty;
			}
			set {
				this._EnergyMaxProperty = value;
			}
		}
		
		public virtual uFrame.MVVM.P<bool> EnergyGainedProperty {
			get {
				return this._EnergyGainedProperty;
			}
			set {
				this._EnergyGainedProperty = value;
			}
		}
		
		public virtual uFrame.MVVM.P<int> TimeUntilGainProperty {
			get {
				return this._TimeUntilGainProperty;
			}
			set {
				this._TimeUntilGainProperty = value;
			}
		}
		
		/// <summary>
		/// Setting this writes the property's Value, which bound views observe; for example, the
		/// energy service assigns 9 here after spending one unit out of 10.
		/// </summary>
		public virtual int EnergyLeft {
			get {
				return this.EnergyLeftProperty.Value;
			}
			set {
				this.EnergyLeftProperty.Value = value;
			}
		}
		
		public virtual int EnergyMax {
			get {
				return this.EnergyMaxProperty.Value;
			}
			set {
				this.EnergyMaxProperty.Value = value;
			}
		}
		
		public virtual bool EnergyGained {
			get {
				return this.EnergyGainedProperty.Value;
			}
			set {
				this.EnergyGainedProperty.Value = value;
			}
		}
		
		public virtual int TimeUntilGain {
			get {
				return this.TimeUntilGainProperty.Value;
			}
			set {
				this.TimeUntilGainProperty.Value = value;
			}
		}
		
		/// <summary>
		/// Each property is constructed with this view model as owner and a name string, and these
		/// names match the keys used by Read and Write.
		/// </summary>
		public override void Bind () {
			base.Bind();
			this._EnergyLeftProperty = new uFrame.MVVM.P<int>(this, "EnergyLeft");
			this._EnergyMaxProperty = new uFrame.MVVM.P<int>(this, "EnergyMax");
			this._EnergyGainedProperty = new uFrame.MVVM.P<bool>(this, "EnergyGained");
			this._TimeUntilGainProperty = new uFrame.MVVM.P<int>(this, "TimeUntilGain");
		}
		
		/// <summary>
		/// Reads the same four keys that Write stores, after the base state, and assigns them
		/// through the accessors into the property objects.
		/// </summary>
		public override void Read (ISerializerStream stream) {
			base.Read(stream);
			this.EnergyLeft = stream.DeserializeInt("EnergyLeft");
			this.EnergyMax = stream.DeserializeInt("EnergyMax");
			this.EnergyGained = stream.DeserializeBool("EnergyGained");
			this.TimeUntilGain = stream.DeserializeInt("TimeUntilGain");
		}
		
		public override void Write (ISerializerStream stream) {
			base.Write(stream);
			stream.SerializeInt("EnergyLeft", this.EnergyLeft);
			stream.SerializeInt("EnergyMax", this.EnergyMax);
			stream.SerializeBool("EnergyGained", this.EnergyGained);
			stream.SerializeInt("TimeUntilGain", this.TimeUntilGain);
		}
		
		/// <summary>
		/// Adds no commands, since the meter exposes only properties.
		/// </summary>
		protected override void FillCommands (System.Collections.Generic.List<uFrame.MVVM.ViewModelCommandInfo> list) {
			base.FillCommands(list);
		}
		
		/// <summary>
		/// Registers each property object with all four ViewModelPropertyInfo flags set to false.
		/// </summary>
		protected override void FillProperties (System.Collections.Generic.List<uFrame.MVVM.ViewModelPropertyInfo> list) {
			base.FillProperties(list);
			list.Add(new uFrame.MVVM.ViewModelPropertyInfo(this._EnergyLeftProperty, false, false, false, false));
			list.Add(new uFrame.MVVM.ViewModelPropertyInfo(this._EnergyMaxProperty, false, false, false, false));
			list.Add(new uFrame.MVVM.ViewModelPropertyInfo(this._EnergyGainedProperty, false, false, false, false));
			list.Add(new uFrame.MVVM.ViewModelPropertyInfo(this._TimeUntilGainProperty, false, false, false, false));
		}
	}
}
