/*
 * Mirrors the skill meter's value and maximum onto a Slider, taking the Slider on the same object
 * when none was assigned.
 */
namespace Draterex
{
    using uFrame.MVVM;
    using System.Collections;
    using UnityEngine;
    using UnityEngine.UI;

    public class SkillMeterView : SkillMeterViewBase
    {
        public Slider meter;

        protected override IEnumerator Start ()
        {
            // The handlers below need meter set; Start fills it only when the inspector left it
            // empty.
            if ( meter == null )
            {
                meter = GetComponent < Slider > ();
            }
            return base.Start ();
        }

        public override void SkillMeterChanged (float arg1 )
        {
            meter.value = arg1;
        }

        public override void SkillMeterMaxChanged ( float arg1 )
        {
            // Slider clamps value to its range, so a value of 150 arriving while the max is 100
            // becomes 100 and stays there after the max rises.
            meter.maxValue = arg1;
        }

        protected override void InitializeViewModel ( ViewModel model )
        {
            base.InitializeViewModel ( model );
        }

        public override void Bind ()
        {
            base.Bind ();
        }
    }
}
