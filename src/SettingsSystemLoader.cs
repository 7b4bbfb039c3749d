/*
 * Concrete loader; Load only runs the registrations in SettingsSystemLoaderBase.
 */
using uFrame.IOC;
using uFrame.Kernel;
using UnityEngine;
using UniRx;
using uFrame.MVVM;




namespace Draterex
{
    public class SettingsSystemLoader : SettingsSystemLoaderBase
    {
        public override void Load()
        {
            base.Load();
        }
    }
}
