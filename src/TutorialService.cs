/*
 * Runs menu-triggered tutorials. On kernel load it reads each tutorial's trigger menu from the
 * Tutorials config and its saved finished flag, then watches menu focus, publishing a
 * TutorialTrigger for each unfinished tutorial whose trigger matches. The trigger handler starts
 * the StartTutorial coroutine unless one is running; the coroutine waits for the container to
 * initialize, copies its sections and opens the first. Each TutorialSectionFinished event opens
 * the next section, and after the last one FinishTutorial saves the tutorial as finished.
 * ResetProgress cancels, clears flags and rechecks triggers.
 */
using SimpleJSON;
using UniRx;
using UnityEngine;
using uFrame.IOC;
using uFrame.Kernel;
using uFrame.MVVM.Bindings;
using uFrame.MVVM.Services;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
namespace Draterex
{
    public class TutorialService : TutorialServiceBase
    {
        [Inject]
        public ValueLoaderService ValueLoaderService;

        [Inject("MenuManager")]
        public MenuManagerViewModel MenuManager;

        /// <summary>
        /// Prefix for the saved progress count and the per-tutorial finished keys.
        /// </summary>
        private const string _keyPrefix = "tutorial?tag=";
        /// <summary>
        /// Sections of the running tutorial in opening order; _currentIndex points into this list.
        /// </summary>
        private List<TutorialSectionViewModel> _tutorialSequence = new List<TutorialSectionViewModel>();
        private string _currentTutorialStep;
        /// <summary>
        /// Set when StartTutorial finds a container and cleared in FinishTutorial. While it is set,
        /// new triggers are dropped.
        /// </summary>
        private bool _tutorialInProgress;
        private TutorialSectionViewModel _currentSection;
        private TutorialContainerViewModel _currentTutorial;
        private int _currentIndex;
        private int _tutorialProgress;
        /// <summary>
        /// Set by CancelTutorial for one second; FinishTutorial skips saving while it is set.
        /// </summary>
        private bool _canceling;

        /// <summary>
        /// Tutorial keys in config order; the trigger handler uses this list to tell whether an ID
        /// is a known tutorial.
        /// </summary>
        private List<string> tutorialOrder = new List<string>();
        public bool debug = true;
        /// <summary>
        /// Maps each tutorial key to the menu identifier that triggers it; filled once in
        /// KernelLoaded.
        /// </summary>
        Dictionary<string, string> _tutorialTriggers = new Dictionary<string, string>();
        /// <summary>
        /// Finished flag per tutorial key, loaded from storage and updated alongside it by
        /// FinishTutorial and ResetProgress.
        /// </summary>
        Dictionary<string, bool> _finishedTutorials = new Dictionary<string, bool>();
        
        public override void Setup() {
            base.Setup();
            // Without a saved value, the count keeps its default of 0.
            if (ES2.Exists(_keyPrefix + ("tutorialProgress"))) {
                _tutorialProgress = ES2.Load<int>(_keyPrefix + "tutorialProgress");
            }
        }

        public override void KernelLoaded() {
            base.KernelLoaded();
            var tutorials = ValueLoaderService.GetObject("Tutorials");
            foreach (string key in (tutorials as JSONClass).keys) {
                var child = tutorials[key];
                _tutorialTriggers.Add(key, (string)child["Trigger"]);
                // A tutorial counts as finished only if its key exists and the stored bool is
                // true.
                _finishedTutorials.Add(key, ES2.Exists(_keyPrefix + ("tutorial_finished_" + key)) && ES2.Load<bool>(_keyPrefix + ("tutorial_finished_" + key)));
                tutorialOrder.Add(key);
            }
            // Null focus values are skipped, so only real menus are checked.
            MenuManager.MenuFocusProperty.Where(focus => focus != null).Subscribe(menu => {
                CheckTriggers(menu.Identifier);
            });
        }

        /// <summary>
        /// Publishes a TutorialTrigger for each unfinished tutorial whose trigger equals the menu
        /// identifier, and several may match one menu. Example: with triggers A to Main and B to
        /// Shop, focusing Shop while B is unfinished publishes B only.
        /// </summary>
        void CheckTriggers(string menuFocus) {
            if (debug) Debug.Log("Checking triggers");
            for (int i = 0; i < _tutorialTriggers.Count; i++) {
                var trigger = _tutorialTriggers.ElementAt(i);
                if (trigger.Value == menuFocus) {
                    if (!_finishedTutorials[_tutorialTriggers.ElementAt(i).Key]) {
                        Publish(new TutorialTrigger() {
                            TutorialSectionID = _tutorialTriggers.ElementAt(i).Key
                        });
                    }
                }
            }
        }

        public override void TutorialTriggerHandler(TutorialTrigger data) {
            base.TutorialTriggerHandler(data);
            if (debug) Debug.Log("Triggered: " + data.TutorialSectionID);
            var index = tutorialOrder.IndexOf(data.TutorialSectionID);
            // IDs missing from the config skip the finished check and go straight to the start
            // attempt.
            if (index >= 0 && _finishedTutorials[data.TutorialSectionID]) return;
            // Only one tutorial runs at a time; a trigger that arrives while one is in progress is
            // dropped, not queued.
            if (!_tutorialInProgress) StartCoroutine("StartTutorial", data.TutorialSectionID);
        }

        public override void TutorialSectionFinishedHandler(TutorialSectionFinished data) {
            base.TutorialSectionFinishedHandler(data);
            StartTutorialSection(_currentIndex + 1);
        }

        void StartTutorialSection(int index) {
            if (debug) Debug.Log("Trying to start tutorial section: " + index + ", tutorial count: " + _tutorialSequence.Count);
            // Example: with 2 sections, finishing section 1 asks for index 2, which equals Count,
            // so the tutorial finishes.
            if (index >= _tutorialSequence.Count) {
                if (debug) Debug.Log("Finishing tutorial");
                FinishTutorial();
            }
            else {
                if (debug) Debug.Log("Opening section");
                _currentSection = _tutorialSequence[index];
                _currentIndex = index;
                _currentSection.OpenSection.OnNext(new OpenSectionCommand());
            }
        }

        /// <summary>
        /// The tutorial is no longer in progress. While canceling, nothing is saved. Otherwise the
        /// tutorial is saved as finished, and triggers are rechecked so another unfinished tutorial
        /// for the same menu can start.
        /// </summary>
        void FinishTutorial() {
            if (debug) Debug.Log("Finish tutorial: ");
            _tutorialInProgress = false;
            if (_canceling) {
                return;
            }
            // The in-memory flag is set before the recheck below, so CheckTriggers skips this
            // tutorial and can only start another one for the same menu.
            _tutorialProgress++;
            ES2.Save<int>(_tutorialProgress, _keyPrefix + "tutorialProgress");
            ES2.Save<bool>(true, _keyPrefix + ("tutorial_finished_" + _currentTutorial.TutorialID));
            _finishedTutorials[_currentTutorial.TutorialID] = true;
            CheckTriggers(MenuManager.MenuFocus.Identifier);
        }

        void CancelTutorial() {
            _canceling = true;
            _currentSection = null;
            // Saving stays blocked for one second after the cancel.
            Observable.Timer(TimeSpan.FromSeconds(1)).Subscribe(_ => _canceling = false);
        }

        void TutorialSectionFinished() {
            StartTutorialSection(_currentIndex + 1);
        }

        /// <summary>
        /// Listed in the component's context menu in the Unity editor; it starts the tutorial
        /// registered as MenuTutorial directly, without the trigger handler's checks.
        /// </summary>
        [ContextMenu("TestMenuTutorial")]
        public void TestMenuTutorial() {
            StartCoroutine(StartTutorial("MenuTutorial"));
        }

        public IEnumerator StartTutorial(string tutorialName) {
            if (debug) Debug.Log("Trying to start tutorial: " + tutorialName);
            // Looks up the container registered under the tutorial name. A null result ends the
            // coroutine before anything is marked in progress.
            TutorialContainerViewModel tutorialContainer = uFrame.Kernel.uFrameKernel.Container.Resolve<TutorialContainerViewModel>(tutorialName, false);
            if (tutorialContainer == null) {
                if (debug) Debug.Log("No tutorial found");
                yield break;
            }
            if (debug) Debug.Log("Tutorial found");
            _currentTutorial = tutorialContainer;
            _tutorialInProgress = true;
            
            // The do-while always yields at least one frame, then keeps yielding until the
            // container reports Initialized.
            do {
                if (debug) Debug.Log("Tutorial not initialized: " + tutorialContainer.Identifier);
                yield return null;
            } while (!tutorialContainer.Initialized);
            // The list is replaced, not appended to, so sections from an earlier tutorial do not
            // carry over.
            _tutorialSequence.Clear();
            _tutorialSequence.AddRange(tutorialContainer.Sections);

            if (debug) Debug.Log("Tutorial sequence count: " + _tutorialSequence.Count);
            StartTutorialSection(0);
        }
        
        public void ResetProgress() {
            if (debug) Debug.Log("Reseting tutorial progress");
            ES2.Delete("tutorial");
            // Canceling first means a tutorial that finishes within the next second is not saved
            // as finished.
            CancelTutorial();
            // Each flag is cleared by key, so every tutorial can trigger again.
            for (int i = 0; i < _finishedTutorials.Count; i++) {
                _finishedTutorials[_finishedTutorials.ElementAt(i).Key] = false;
            }
            _tutorialProgress = 0;
            _currentIndex = 0;
            _currentSection = null;
            // Rechecking the current menu lets a tutorial for it start again right away.
            CheckTriggers(MenuManager.MenuFocus.Identifier);
        }

        /// <summary>
        /// The ID must be a config key, since the dictionary indexer throws for unknown keys.
        /// </summary>
        public bool CheckTutorialProgress(string tutorialID) {
            return _finishedTutorials[tutorialID];
        }
    }
}
