/*
 * Derives from TutorialSectionViewModel and hands every override straight to it, so a UI section
 * has exactly the section's properties, commands and saved fields, and the base's Bind must still
 * run before use.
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
    /// A tutorial section shown on the UI; it adds nothing to TutorialSectionViewModel.
    /// </summary>
    public class UITutorialSectionViewModelBase : TutorialSectionViewModel {
    

        public UITutorialSectionViewModelBase(
            IEventAggregator aggregator) : 
                base(aggregator)
        {
        }
    

        public override void Bind()
        {
            base.Bind();
        }
        
        /// <summary>
        /// Only base.Read runs, so a UI section reads exactly the keys a plain section writes.
        /// </summary>
        public override void Read(ISerializerStream stream)
        {
            base.Read(stream);
        }

        public override void Write(ISerializerStream stream)
        {
            base.Write(stream);
        }

        protected override void FillCommands(List<ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
        }

        protected override void FillProperties(List<ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
        }
    }
}
