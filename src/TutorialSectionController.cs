/*
 * Drives one tutorial section through its parts in order. OpenSection calls NextPart, which
 * advances PartIndex, activates that part and waits for its FinishPart before calling NextPart
 * again a frame later. Past the last part, or while Canceling is set, NextPart closes the section
 * instead. CloseSection fades the mask out, clears Active a frame later and publishes
 * TutorialSectionFinished with the section's ID.
 */
using System;
using uFrame.IOC;
using uFrame.MVVM.Bindings;
using UniRx;
using UnityEngine;
namespace Draterex
{
    public class TutorialSectionController : TutorialSectionControllerBase
    {
        private bool debug = false;
        
        public override void OpenSection(TutorialSectionViewModel viewModel) {
            base.OpenSection(viewModel);
            viewModel.Active = true;
            // -1 so the first NextPart raises it to 0, the first part.
            viewModel.PartIndex = -1;
            if (debug) Debug.Log("Opening tutorial section: " + viewModel.Identifier);
            if (viewModel.OpenMaskOnStart && viewModel.Mask != null) viewModel.Mask.MaskFadeIn.OnNext(new MaskFadeInCommand());
            viewModel.NextPart.OnNext(new NextPartCommand());
        }

        public override void CloseSection(TutorialSectionViewModel viewModel) {
            base.CloseSection(viewModel);
            if (debug) Debug.Log("Closing tutorial section: " + viewModel.Identifier);
            Observable.TimerFrame(1, FrameCountType.Update).Subscribe(_ => viewModel.Active = false);
            if (viewModel.Mask != null) viewModel.Mask.MaskFadeOut.OnNext(new MaskFadeOutCommand());
            Publish(new TutorialSectionFinished() {SectionID = viewModel.SectionID});
        }

        public override void NextPart(TutorialSectionViewModel viewModel) {
            base.NextPart(viewModel);
            viewModel.PartIndex += 1;
            // Example: with three parts, the fourth call raises PartIndex to 3, which is not below
            // Count, so the section closes.
            if (viewModel.PartIndex >= viewModel.Parts.Count || viewModel.Canceling) {
                viewModel.ExecuteCloseSection();
                return;
            }
            var part = viewModel.Parts[viewModel.PartIndex];
            if (debug) Debug.Log("Opening part number: " + viewModel.PartIndex + ", " + part.Identifier);
            // The subscription is disposed when PartIndex next changes, so a part's later
            // FinishPart calls cannot advance the section again.
            part.FinishPart.Subscribe(_ => {
                if (debug) Debug.Log("part finished: " + viewModel.PartIndex + ", " + part.Identifier);
                // The one-frame timer is disposed if Active changes, so closing the section drops
                // an advance that is still pending.
                Observable.TimerFrame(1, FrameCountType.Update).Subscribe(___ => {
                    viewModel.NextPart.OnNext(new NextPartCommand());
                }).DisposeWhenChanged(viewModel.ActiveProperty);
            }).DisposeWhenChanged(viewModel.PartIndexProperty);
            part.ActivatePart.OnNext(new ActivatePartCommand());
        }

        public override void CancelSection(TutorialSectionViewModel viewModel) {
            base.CancelSection(viewModel);
            viewModel.Canceling = true;
            if (viewModel.PartIndex < viewModel.Parts.Count) {
                var part = viewModel.Parts[viewModel.PartIndex];
                if(debug) Debug.Log("Canceling " + part.Identifier);
                viewModel.Parts[viewModel.PartIndex].ExecuteFinishPart();
            }
            // Canceling clears after one second; NextPart calls in that window close the section
            // instead of opening a part.
            Observable.Timer(TimeSpan.FromSeconds(1)).Subscribe(_ => viewModel.Canceling = false);
        }
    }
}
