using UniRx;
using UnityEngine;
using UnityEngine.UI;
using uFrame.MVVM;
using uFrame.IOC;
using uFrame.Kernel;
using Draterex;
using uFrame.MVVM.Bindings;
using uFrame.MVVM.ViewModels;
using uFrame.Serialization;
using uFrame.Serialization.Surrogates;
using uFrame.Hierarchy;
using uFrame.Attributes;
using uFrame.MVVM.Services;

namespace Draterex
{
    /// <summary>
    /// Shows its text while the part runs; the part finishes when the player taps the text
    /// (ExecuteFinishPart). With CloseTextOnDisable the text is hidden again when the part ends.
    /// </summary>
    public class TutorialTextView : TutorialTextViewBase
    {
        public Text Label;

        public override void KernelLoaded()
        {
            base.KernelLoaded();
            Label.gameObject.SetActive(false);
        }

        public override void TextChanged(string arg1)
        {
            Label.text = arg1;
        }

        public override void ActivatePartExecuted(ActivatePartCommand command)
        {
            base.ActivatePartExecuted(command);
            Label.gameObject.SetActive(true);
        }

        public override void FinishPartExecuted(FinishPartCommand command)
        {
            base.FinishPartExecuted(command);
            if (TutorialText.CloseTextOnDisable)
            {
                Label.gameObject.SetActive(false);
            }
        }
    }
}
