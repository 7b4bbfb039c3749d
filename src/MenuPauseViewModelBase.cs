/*
 * Gives the pause menu a view model type of its own on top of SubMenuViewModel. Every override
 * only calls its base, so binding, reading, writing and the lists stay the sub-menu's.
 */
using System.Collections.Generic;
using uFrame.MVVM;
using UniRx;
using uFrame.Kernel;
namespace Draterex
{
    public class MenuPauseViewModelBase : SubMenuViewModel
    {
        
        public MenuPauseViewModelBase(IEventAggregator aggregator) : 
                base(aggregator)
        {
        }
        
        public override void Bind()
        {
            base.Bind();
        }
        
        public override void Read(ISerializerStream stream)
        {
            base.Read(stream);
        }
        
        public override void Write(ISerializerStream stream)
        {
            base.Write(stream);
        }
        
        /// <summary>
        /// No commands of its own are added, so the list holds only those the sub-menu fills.
        /// </summary>
        protected override void FillCommands(List<ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
        }
        
        /// <summary>
        /// No properties are added, so the list holds only the sub-menu's own properties.
        /// </summary>
        protected override void FillProperties(List<ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
        }
    }
}
