/*
 * Menu system loader; Load only runs the base loading and registers nothing more.
 */
using Draterex;
using UnityEngine;
using uFrame.IOC;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.Services;

namespace Draterex
{
	public class MenuSystemLoader : MenuSystemLoaderBase {
    
        public override void Load()
        {
            base.Load();
        }
    }
}
