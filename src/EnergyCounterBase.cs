/*
 * Base view for the energy meter: serialized inspector values seed an EnergyMeterViewModel, and
 * Bind subscribes the overridable hooks to its EnergyMax, EnergyLeft and TimeUntilGain properties.
 * Each property has a toggle that decides whether it is bound at all, and an OnlyWhenChanged flag
 * that is handed to BindProperty. InitializeViewModel copies the fields into the model, and Bind
 * then reads the model through the EnergyMeter property.
 */
using System;
using UnityEngine;
using uFrame.IOC;
using uFrame.MVVM;
using uFrame.Kernel;
using uFrame.MVVM.Bindings;
using ViewModel=uFrame.MVVM.ViewModel;

namespace Draterex {
    public class EnergyCounterBase : ViewBase {
        /// <summary>
        /// These four values are copied into the view model on initialization; EnergyGained is
        /// seeded but has no binding or hook in this class.
        /// </summary>
        [UFGroup("View Model Properties"), UnityEngine.SerializeField, UnityEngine.HideInInspector]
        public Int32 _EnergyLeft;
        [UFGroup("View Model Properties"), UnityEngine.SerializeField, UnityEngine.HideInInspector]
        public Int32 _EnergyMax;
        [UFGroup("View Model Properties"), UnityEngine.SerializeField, UnityEngine.HideInInspector]
        public Boolean _EnergyGained;
        [UFGroup("View Model Properties"), UnityEngine.SerializeField, UnityEngine.HideInInspector]
        public Int32 _TimeUntilGain;
        /// <summary>
        /// FormerlySerializedAs lets Unity load data saved under the older lowercase "only" field
        /// name into this field.
        /// </summary>
        [UFGroup("EnergyMax"), UnityEngine.SerializeField, UnityEngine.HideInInspector, UnityEngine.Serialization.FormerlySerializedAs("_EnergyMaxonlyWhenChanged")]
        protected Boolean _EnergyMaxOnlyWhenChanged = false ;
        [UFGroup("EnergyLeft"), UnityEngine.SerializeField, UnityEngine.HideInInspector, UnityEngine.Serialization.FormerlySerializedAs("_EnergyLeftonlyWhenChanged")]
        protected Boolean _EnergyLeftOnlyWhenChanged = false ;
        [UFGroup("TimeUntilGain"), UnityEngine.SerializeField, UnityEngine.HideInInspector, UnityEngine.Serialization.FormerlySerializedAs("_TimeUntilGainonlyWhenChanged")]
        protected Boolean _TimeUntilGainOnlyWhenChanged = false ;
        
        /// <summary>
        /// Defaults to true; setting it false skips the BindProperty call, so EnergyMaxChanged is
        /// never fed from this binding.
        /// </summary>
        [UFToggleGroup("EnergyMax"), UnityEngine.HideInInspector]
        public Boolean _BindEnergyMax = true;
        
        [UFToggleGroup("EnergyLeft"), UnityEngine.HideInInspector]
        public Boolean _BindEnergyLeft = true;
        
        [UFToggleGroup("TimeUntilGain"), UnityEngine.HideInInspector]
        public Boolean _BindTimeUntilGain = true;
        
        
        
        
        public override string DefaultIdentifier {
            get { return "EnergyMeter"; }
        }
        
        public override Type ViewModelType {
            get { return typeof(EnergyMeterViewModel); }
        }
        
        public EnergyMeterViewModel EnergyMeter {
            // Null when no view model is set or it is of another type; Bind dereferences it, so a
            // view model must be present by then.
            get { return ViewModelObject as EnergyMeterViewModel; }
        }
        
        protected override void InitializeViewModel (ViewModel model){
            base.InitializeViewModel(model);
            // The direct cast throws if model is not an EnergyMeterViewModel.
            var vm = (EnergyMeterViewModel)model;
            
            vm.EnergyLeft = _EnergyLeft;
            vm.EnergyMax = _EnergyMax;
            vm.EnergyGained = _EnergyGained;
            vm.TimeUntilGain = _TimeUntilGain;
        }
        public override void Bind(){
            base.Bind();
            
            if(_BindEnergyMax)
            {
                this.BindProperty(
                    this.EnergyMeter.EnergyMaxProperty,
                    EnergyMaxChanged, _EnergyMaxOnlyWhenChanged);
            }
            
            if(_BindEnergyLeft)
            {
                this.BindProperty(
                    this.EnergyMeter.EnergyLeftProperty,
                    EnergyLeftChanged, _EnergyLeftOnlyWhenChanged);
            }
            
            if(_BindTimeUntilGain)
            {
                this.BindProperty(
                    this.EnergyMeter.TimeUntilGainProperty,
                    TimeUntilGainChanged, _TimeUntilGainOnlyWhenChanged);
            }
        }
        
        /// <summary>
        /// The empty hooks mean a bound property that a subclass does not override is simply
        /// ignored.
        /// </summary>
        virtual public void EnergyMaxChanged(Int32 arg1){
            
        }
        
        virtual public void EnergyLeftChanged(Int32 arg1){
            
        }
        
        virtual public void TimeUntilGainChanged(Int32 arg1){
            
        }
    }
}
