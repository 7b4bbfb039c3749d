/*
 * Holds the block mask's position, size and its two fade commands as observable properties and
 * signals. Bind must run first: it creates every P and Signal, and the plain accessors read
 * through them. Read and Write exchange the three values with a serializer stream under fixed
 * keys. FillCommands and FillProperties add the signals and properties to the lists the base class
 * fills.
 */
using System.Collections.Generic;
using Draterex;
using UnityEngine;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.Bindings;
using uFrame.Serialization;

namespace Draterex
{
    /// <summary>
    /// The overlay that dims the screen around a tutorial section; it fades in and out.
    /// </summary>
    public class TutorialBlockMaskViewModelBase : ViewModel {
    
        /// <summary>
        /// These five fields stay null until Bind creates them, so Position, Height, Width and the
        /// fade signals must not be used before Bind.
        /// </summary>
        private P<Vector2> _PositionProperty;

        private P<float> _HeightProperty;

        private P<float> _WidthProperty;

        private Signal<MaskFadeInCommand> _MaskFadeIn;

        private Signal<MaskFadeOutCommand> _MaskFadeOut;

        public TutorialBlockMaskViewModelBase(
            IEventAggregator aggregator) : 
                base(aggregator)
        {
        }
    
        public virtual P<Vector2> PositionProperty
        {
            get { return _PositionProperty; }
            set { _PositionProperty = value; }
        }

        public virtual P<float> HeightProperty
        {
            get { return _HeightProperty; }
            set { _HeightProperty = value; }
        }

        public virtual P<float> WidthProperty
        {
            get { return _WidthProperty; }
            set { _WidthProperty = value; }
        }

        public virtual Vector2 Position 
        {
            get { return PositionProperty.Value; }
            set { PositionProperty.Value = value; }
        }

        public virtual float Height 
        {
            get { return HeightProperty.Value; }
            set { HeightProperty.Value = value; }
        }

        public virtual float Width 
        {
            get { return WidthProperty.Value; }
            set { WidthProperty.Value = value; }
        }

        public virtual Signal<MaskFadeInCommand> MaskFadeIn
        {
            get { return _MaskFadeIn; }
            set { _MaskFadeIn = value; }
        }

        public virtual Signal<MaskFadeOutCommand> MaskFadeOut
        {
            get { return _MaskFadeOut; }
            set { _MaskFadeOut = value; }
        }

        public override void Bind()
        {
            base.Bind();
            // The controller's InitializeTutorialBlockMask sets Action on both signals, so they
            // must exist by then.
            MaskFadeIn = new Signal<MaskFadeInCommand>(this);
            MaskFadeOut = new Signal<MaskFadeOutCommand>(this);
            // The string is the property name, and it matches the key used for it in Read and
            // Write.
            _PositionProperty = new P<Vector2>(this, "Position");
            _HeightProperty = new P<float>(this, "Height");
            _WidthProperty = new P<float>(this, "Width");
        }
        
        public virtual void ExecuteMaskFadeIn()
        {
            // Pushes a fresh command into the MaskFadeIn signal created in Bind; the view's
            // ExecuteMaskFadeIn does the same but also sets Sender.
            MaskFadeIn.OnNext(new MaskFadeInCommand());
        }
        
        public virtual void ExecuteMaskFadeOut()
        {
            MaskFadeOut.OnNext(new MaskFadeOutCommand());
        }
        
        public override void Read(ISerializerStream stream)
        {
            base.Read(stream);
            // Reads under the same keys and in the same order that Write uses, and goes through
            // the setters, so the values land in the properties Bind created.
            Position = stream.DeserializeVector2("Position");
            Height = stream.DeserializeFloat("Height");
            Width = stream.DeserializeFloat("Width");
        }

        public override void Write(ISerializerStream stream)
        {
            base.Write(stream);
            stream.SerializeVector2("Position", Position);
            stream.SerializeFloat("Height", Height);
            stream.SerializeFloat("Width", Width);
        }

        protected override void FillCommands(List<ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
            // ParameterType void marks the fade commands as taking no argument.
            list.Add(new ViewModelCommandInfo("MaskFadeIn", MaskFadeIn) { ParameterType = typeof(void) });
            list.Add(new ViewModelCommandInfo("MaskFadeOut", MaskFadeOut) { ParameterType = typeof(void) });
        }

        protected override void FillProperties(List<ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            // All four flags are false for these plain values, unlike the Sections collection of
            // the tutorial container, which passes true, true.
            list.Add(new ViewModelPropertyInfo(_PositionProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_HeightProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_WidthProperty, false, false, false, false));
        }
    }
}
