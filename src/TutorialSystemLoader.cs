/*
 * Subclass whose Load only calls the base Load, so it registers exactly what
 * TutorialSystemLoaderBase registers, with nothing added.
 */
using Draterex;
using UnityEngine;
using uFrame.Attributes;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using uFrame.Services;
using UnityEngine.UI;
using uFrame.Serialization;


namespace Draterex {
    public class TutorialSystemLoader : TutorialSystemLoaderBase {

        public override void Load() {
            base.Load();
        }
    }
}
