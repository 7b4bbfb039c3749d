/*
 * Generated base for menu-block tutorial-part controllers, which tracks their view models through
 * an injected manager. A model enters the manager in InitializeTutorialMenuBlock, which Initialize
 * calls after the parent setup. It leaves the manager in DisposingViewModel, so the manager lists
 * only models that have been initialized and not yet disposed. CreateTutorialMenuBlock asks Create
 * for a model under a new GUID identifier. CreateEmpty builds a bare TutorialMenuBlockViewModel on
 * this controller's EventAggregator.
 */
namespace Draterex
{
    using System;
    using System.Linq;
    using UnityEngine.EventSystems;
    using uFrame.MVVM;
    using UnityEngine;
    using System.Collections;
    using System.Collections.Generic;
    using uFrame.IOC;

    public class TutorialMenuBlockControllerBase : TutorialPartController
    {
		private IViewModelManager _TutorialMenuBlockViewModelManager;

		/// <summary>
		/// Injected by name, so this resolves the manager registered as "TutorialMenuBlock" rather
		/// than another part's manager.
		/// </summary>
		[uFrame.IOC.Inject("TutorialMenuBlock")]
		public IViewModelManager TutorialMenuBlockViewModelManager 
		{ 
			get
			{
				return _TutorialMenuBlockViewModelManager;
			}
			set
			{
				_TutorialMenuBlockViewModelManager = value;
			}
		}

		/// <summary>
		/// The result is lazy: each enumeration re-filters the manager and yields only
		/// TutorialMenuBlockViewModel entries.
		/// </summary>
		public IEnumerable<TutorialMenuBlockViewModel> TutorialMenuBlockViewModels
		{
            get
            {
                return TutorialMenuBlockViewModelManager.OfType<TutorialMenuBlockViewModel>();
            }
		}

        public override void Setup()
        {
            base.Setup();
            
        }
        
		public override void Initialize(ViewModel viewModel)
        {
            base.Initialize(viewModel);
            // The parent's Initialize runs first; passing any other view-model type makes this
            // cast throw InvalidCastException.
            InitializeTutorialMenuBlock((TutorialMenuBlockViewModel)viewModel);
		}
        /// <summary>
		/// Creates a view model of type TutorialMenuBlockViewModel
		/// </summary>
		public virtual TutorialMenuBlockViewModel CreateTutorialMenuBlock()
		{
			// A new GUID string per call keeps each created model's identifier unique.
			return (TutorialMenuBlockViewModel)Create(Guid.NewGuid().ToString());
		}
        /// <summary>
		/// Creates an empty IViewModel of type TutorialMenuBlockViewModel
		/// </summary>
		public override ViewModel CreateEmpty()
		{
			return new TutorialMenuBlockViewModel(EventAggregator);
		}
		public virtual void InitializeTutorialMenuBlock(TutorialMenuBlockViewModel viewModel)
		{
            TutorialMenuBlockViewModelManager.Add(viewModel);
		}

        /// <summary>
        /// The base disposal runs before removal, so the model is still registered while it
        /// executes.
        /// </summary>
        public override void DisposingViewModel(ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            TutorialMenuBlockViewModelManager.Remove(viewModel);
        }


    }
}
