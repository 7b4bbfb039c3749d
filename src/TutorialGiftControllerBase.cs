/*
 * Generated base for gift-part controllers, keeping a registry of live gift view models in an
 * injected manager. Initialize runs the parent setup, casts the model and hands it to
 * InitializeTutorialGift, which adds it to the manager. DisposingViewModel removes it again, so
 * the registry holds only models between those two calls. CreateEmpty supplies the concrete
 * TutorialGiftViewModel, built on this controller's EventAggregator.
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

    public class TutorialGiftControllerBase : TutorialPartController
    {
		private IViewModelManager _TutorialGiftViewModelManager;

		/// <summary>
		/// The "TutorialGift" name selects the manager registered under that key, keeping gift
		/// models apart from the managers of other tutorial parts.
		/// </summary>
		[uFrame.IOC.Inject("TutorialGift")]
		public IViewModelManager TutorialGiftViewModelManager 
		{ 
			get
			{
				return _TutorialGiftViewModelManager;
			}
			set
			{
				_TutorialGiftViewModelManager = value;
			}
		}

		/// <summary>
		/// Filters the manager's contents by type on every enumeration, so entries of any other
		/// type are skipped.
		/// </summary>
		public IEnumerable<TutorialGiftViewModel> TutorialGiftViewModels
		{
            get
            {
                return TutorialGiftViewModelManager.OfType<TutorialGiftViewModel>();
            }
		}

        public override void Setup()
        {
            base.Setup();
            
        }
        
		public override void Initialize(ViewModel viewModel)
        {
            base.Initialize(viewModel);
            // Runs after the parent's Initialize; a view model that is not a TutorialGiftViewModel
            // makes this cast throw InvalidCastException.
            InitializeTutorialGift((TutorialGiftViewModel)viewModel);
		}
        /// <summary>
		/// Creates a view model of type TutorialGiftViewModel
		/// </summary>
		public virtual TutorialGiftViewModel CreateTutorialGift()
		{
			// Each call passes a fresh GUID string as the identifier, so two created gifts never
			// share one.
			return (TutorialGiftViewModel)Create(Guid.NewGuid().ToString());
		}
        /// <summary>
		/// Creates an empty IViewModel of type TutorialGiftViewModel
		/// </summary>
		public override ViewModel CreateEmpty()
		{
			return new TutorialGiftViewModel(EventAggregator);
		}
		public virtual void InitializeTutorialGift(TutorialGiftViewModel viewModel)
		{
            TutorialGiftViewModelManager.Add(viewModel);
		}

        public override void DisposingViewModel(ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            // Unregisters only after the parent's disposal logic has run.
            TutorialGiftViewModelManager.Remove(viewModel);
        }


    }
}
