/*
 * Keeps a stack of open submenus on the menu manager view model and drives menu and scene
 * transitions from published events. InitializeMenuManager subscribes to MenuTransition and
 * SceneTransition events and sends them to the Add, Replace, Close and PopUp commands, whose
 * overridden handlers below change the stack. TransitionSimul does most of the work: it either
 * unwinds the stack back to a menu already on it, or finds the menu in Menus and pushes it. It
 * waits for the outgoing menu to reach MenuPrimed and the incoming menu to reach MenuIdle before
 * clearing TransitionInProgress. TransitionInProgress and BlockTransitions gate most entry points,
 * and _addMenu is set only while TransitionAdd calls into TransitionSimul. A scene change empties
 * the stack, shows a loading screen, unloads the current scene and loads the new one, passing a
 * rebuilt list of menu identifiers when the target is MenuScene.
 */
using System.Collections.Generic;
using System.Linq;
using UniRx;
using uFrame.MVVM.Bindings;

namespace Draterex
{
    public class MenuManagerController : MenuManagerControllerBase {

        /// <summary>
        /// When true, enables the Debug.Log tracing throughout the controller.
        /// </summary>
        private bool _debug;
        /// <summary>
        /// Reset in TransitionSimul after its gates pass, then incremented once for each menu
        /// popped while unwinding the stack to an earlier entry.
        /// </summary>
        private int _transitions;

        /// <summary>
        /// True only while TransitionAdd forwards to TransitionSimul; it makes TransitionSimul keep
        /// the idle top menu on the stack and close it, instead of removing it.
        /// </summary>
        private bool _addMenu;

        public override void InitializeMenuManager(MenuManagerViewModel viewModel)
        {
            base.InitializeMenuManager(viewModel);

            // Stores the starting scene name so the first LoadScene knows which scene to unload.
            viewModel.CurrentScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

            this.OnEvent<MenuTransition>().Subscribe(transition => {

                // A transition without a TargetStack names one menu; one with a TargetStack
                // rebuilds the whole stack through AddMenuStack.
                if (transition.TargetStack == null)
                {
                    TransitionToMenu(viewModel, transition);
                    
                } else
                {
                    viewModel.AddMenuStack.OnNext(new AddMenuStackCommand { MenuStack = transition.TargetStack });
                }
                
           
            });

            this.OnEvent<SceneTransition>().Subscribe(scene =>
            {
                CheckSceneTransition(viewModel, scene);
            });
        }

        private void TransitionToMenu(MenuManagerViewModel menuManager, MenuTransition menuTransition)
        {
            // Requests are dropped while a transition runs, while transitions are blocked, or when
            // the target already has focus; for example, an Add to "Pause" while "Pause" is
            // focused does nothing.
            if (menuManager.TransitionInProgress || menuManager.BlockTransitions || (menuManager.MenuFocus != null && menuManager.MenuFocus.Identifier == menuTransition.TargetMenu)) return;

            switch (menuTransition.TransitionType)
            {
                case MenuTransitionType.Add:
                    menuManager.ExecuteTransitionAdd(menuTransition.TargetMenu);
                    break;
                case MenuTransitionType.Replace:
                    menuManager.ExecuteTransitionSimul(menuTransition.TargetMenu);
                    break;
                case MenuTransitionType.Close:
                    menuManager.ExecuteCloseCurrentMenu();
                    break;
                case MenuTransitionType.PopUp:

                    // A pop-up over a pop-up replaces it rather than stacking a second one.
                    if (menuManager.MenuFocus != null && menuManager.MenuFocus.PopUp)
                    {
                        menuManager.ExecuteTransitionSimul(menuTransition.TargetMenu);
                    } else
                    {
                        menuManager.ExecuteTransitionPopup(menuTransition.TargetMenu);
                    }
                    break;

            }
        }

        public override void CloseCurrentMenu(MenuManagerViewModel menuManager)
        {
            // The same gates as TransitionToMenu apply, so a close during an animation is dropped,
            // not queued.
            if (menuManager.TransitionInProgress || menuManager.BlockTransitions) return;

            base.CloseCurrentMenu(menuManager);

            if (_debug)
                UnityEngine.Debug.Log("Closing menu");

            // With an empty stack there is no top menu, and the default case below returns.
            int stackCount = menuManager.MenuStack.Count;

           // What "close" means depends on the identifier on top of the stack; an empty stack
           // gives null, which falls to the default case.
           string focus = stackCount > 0 ? menuManager.MenuStack[stackCount - 1].Identifier : null;

            switch (focus)
            {
                case "Pause":
                    // "Game" is not a menu; TransitionSimul maps it to "HUD" and marks menus
                    // inactive.
                    menuManager.TransitionSimul.OnNext(new TransitionSimulCommand {
                        Argument = "Game" }
                    );
                    break;
                case "HUD":
                    menuManager.TransitionSimul.OnNext(new TransitionSimulCommand
                    {
                        Argument = "Pause"
                    }
                    );
                    break;
                case "Consumables":
                    // Closing Consumables leaves the scene; LoadScene then rebuilds the menu stack
                    // from this identifier.
                    Publish(new SceneTransition { SceneName = "MenuScene"});
                    break;
                default:
                    if (_debug)
                        UnityEngine.Debug.Log("Closing menu focus: " + menuManager.MenuFocus.Identifier);

                    // A single remaining menu closes only if its CanCloseStack allows it.
                    if (menuManager.MenuStack.Count == 0 || ( menuManager.MenuStack.Count == 1 && !menuManager.MenuFocus.CanCloseStack)) return;

                    if (menuManager.MenuStack.Count == 1)
                    {
                        MenuManager.MenuFocus.ExecuteCloseSubMenu();

                        // Focus is cleared only after the removed menu reaches MenuPrimed, so it
                        // keeps focus while it animates out.
                        menuManager.MenuStack.RemoveAt(0);
                        if (menuManager.MenuFocus.State is MenuPrimed)
                        {
                            menuManager.MenuFocus = null;
                        }
                        else
                        {
                            menuManager.MenuFocus.StateProperty.Where(state => state is MenuPrimed)
                                .Take(1)
                                .Subscribe(_ => menuManager.MenuFocus = null);
                        }
                                              
                    }
                    else
                    {
                        // Goes back one level; for stack [Garage, Race Select] this sends "Garage"
                        // (index count - 2 = 0), and TransitionSimul unwinds to it.
                        menuManager.TransitionSimul.OnNext(new TransitionSimulCommand
                        {
                            Argument = menuManager.MenuStack[stackCount - 2].Identifier
                        }
                        );
                    }
                    break;
            }
           
            
          
           
            
        }

        public override void AddMenuStack(MenuManagerViewModel viewModel, AddMenuStackCommand arg)
        {
            if (viewModel.TransitionInProgress || viewModel.BlockTransitions) return;

            base.AddMenuStack(viewModel, arg);

            if (_debug)
                UnityEngine.Debug.Log("Adding menu stack: " + arg.MenuStack.Count);

            // One identifier becomes a plain replace; longer lists push all but the last entry
            // directly and animate only the last.
            if (arg.MenuStack.Count == 1)
            {
                viewModel.TransitionSimul.OnNext(new TransitionSimulCommand { Argument = arg.MenuStack[0] });

                // With no focus after the request, there is no menu to wait for, so the loading
                // screen is hidden at once; otherwise it is hidden when the focus first reaches
                // MenuIdle.
                if (viewModel.MenuFocus == null)
                {
                    Publish(new LoadingScreen { IsLoading = false });
                } else
                {
                    viewModel.MenuFocus.StateProperty.Where(state => state is MenuIdle)
                                .Take(1)
                                .Subscribe(_ => Publish(new LoadingScreen { IsLoading = false }));
                }

               
            } else
            {
                for (int i = 0; i < arg.MenuStack.Count; i++)
                {
                    // An identifier with no match in the menu list gives null.
                    SubMenuViewModel menu = MenuManager.Menus.FirstOrDefault(stackedMenu => stackedMenu.Identifier == arg.MenuStack[i]);

                    if (_debug)
                        UnityEngine.Debug.Log("Menu +" + i + ": " + menu.Identifier);

                    // For ["Garage", "Rewards"], Garage is pushed with SkipAnimation at i = 0, and
                    // Rewards goes through TransitionAdd at i = 1.
                    if (i == arg.MenuStack.Count - 1)
                    {
                        viewModel.TransitionAdd.OnNext(new TransitionAddCommand { Argument = arg.MenuStack[i] });

                        viewModel.MenuFocus.StateProperty.Where(state => state is MenuIdle)
                                .Take(1)
                                .Subscribe(_ => Publish(new LoadingScreen { IsLoading = false }));
                    } else
                    {
                        menu.SkipAnimation = true;

                        viewModel.MenuStack.Add(menu);
                    }

                 

                    
                }
            }
          
        }

        public override void TransitionSimul(MenuManagerViewModel menuManager, string arg)
        {
            // Only BlockTransitions drops the request here; a running transition defers it
            // instead.
            if (menuManager.BlockTransitions) return;

            if (_debug)
                UnityEngine.Debug.Log("MenuStack: " + menuManager.MenuStack.Count + ", "  + menuManager.Identifier + " transition: " + arg);

            if (menuManager.TransitionInProgress)
            {
                if (_debug)
                    UnityEngine.Debug.Log("transition in progress");

                // The request is re-sent once, the first time TransitionInProgress turns false, so
                // queued requests run in turn after the current animation.
                menuManager.TransitionInProgressProperty.Where(prog => !prog).Take(1).Subscribe(_ => menuManager.TransitionSimul.OnNext(new TransitionSimulCommand { Argument = arg }));
                return;
            }

          
           

            // "Game" is an alias for the HUD with menus inactive; "Pause" reactivates menus; other
            // names pass through unchanged.
            switch (arg)
            {
                case "Game":
                    arg = "HUD";
                    menuManager.MenuActive = false;
                    break;
                case "Pause":
                    menuManager.MenuActive = true;
                    break;
                default:
                    break;
            }

            base.TransitionSimul(menuManager, arg);
           
            _transitions = 0;

            int count = menuManager.MenuStack.Count;
            int subIndex = 0;

            SubMenuViewModel subMenu = null;

            if (count > 0)
            {
                // The stack is searched first so a target that is already open is returned to, not
                // pushed a second time.
                subMenu = menuManager.MenuStack.FirstOrDefault(menu => menu.Identifier == arg);

            }

            SubMenuViewModel outgoing = null;
            
            //go back in stack
            if (subMenu != null)
            {

                if (_debug)
                    UnityEngine.Debug.Log("Already in stack, index: " + subIndex);

                subIndex = menuManager.MenuStack.IndexOf(subMenu);
                outgoing = menuManager.MenuStack[subIndex];

                // Pops from the top down to just above the target, leaving outgoing as the lowest
                // popped menu. For count 4 and a target at index 1, indices 3 and 2 are removed,
                // _transitions is 2 and outgoing is the menu that was at index 2. If the target is
                // already on top, nothing is popped and outgoing is the target itself.
                for (int i = count - 1; i > subIndex; i--)
                {
                    outgoing = menuManager.MenuStack[i];

                    menuManager.MenuStack.RemoveAt(i);
                    _transitions++;
                }

                // Once the outgoing menu has animated fully out, the menu now on top is reopened
                // and given focus.
                outgoing.StateProperty.Where(state => state is MenuPrimed).Take(1).Subscribe(_ =>
                {
                    SubMenuViewModel last = menuManager.MenuStack.Last();

                    last.OpenSubMenu.OnNext(new OpenSubMenuCommand());

                    if (_debug)
                        UnityEngine.Debug.Log("setting focus to : " + last.Identifier);

                    menuManager.MenuFocus = last;
                });
            } else
            {
                int nextIndex = -1;

                //get menu by name
                subMenu = menuManager.Menus.FirstOrDefault(menu => menu.Identifier == arg);
                // A name not found in Menus gives index -1 and only logs below.
                nextIndex = menuManager.Menus.IndexOf(subMenu);

                if (_debug)
                    UnityEngine.Debug.Log("Menus index: " + nextIndex);

                if (subMenu != null)
                {
                    // Set before the stack changes; the MenuIdle watchers below clear it when the
                    // incoming menu finishes animating.
                    menuManager.TransitionInProgress = true;

                    outgoing = null;

                    // Only an idle top menu counts as outgoing; if the top menu is still
                    // animating, the new menu is pushed at once without waiting.
                    if (count > 0 && menuManager.MenuStack.Last().State is MenuIdle)
                    {
                        outgoing = menuManager.MenuStack.Last();

                        // A replace removes the old top menu; an add keeps it beneath the new one
                        // and only closes it.
                        if (!_addMenu)
                        {
                            menuManager.MenuStack.RemoveAt(menuManager.MenuStack.Count - 1);
                        }
                        else if (menuManager.MenuStack.Last().State is MenuIdle)
                        {
                            menuManager.MenuStack.Last().CloseSubMenu.OnNext(new CloseSubMenuCommand());
                        }
                    }

                    if (outgoing == null)
                    {
                        if (_debug)
                            UnityEngine.Debug.Log("Adding to menu stack");

                        menuManager.MenuStack.Add(subMenu);

                        subMenu.StateProperty.Subscribe(state => {

                            if (_debug)
                                UnityEngine.Debug.Log(subMenu.Identifier + " state changed to: " + state.Name);

                            if (state is MenuIdle)
                            {
                                //animation of this menu just finished

                                menuManager.TransitionInProgress = false;
                            }
                        }).DisposeWhenChanged(menuManager.TransitionInProgressProperty, true);
                    } else
                    {
                        if (_debug)
                            UnityEngine.Debug.Log("Waiting for " + outgoing.Identifier);

                        //wait for this to fully animate out
                        outgoing.StateProperty.Where(state => state is MenuPrimed)
                            .Take(1)
                            .Subscribe(_ => {
                                // The new menu is pushed only after the outgoing one reaches
                                // MenuPrimed, so the two animations run one after the other.
                                menuManager.MenuStack.Add(subMenu);

                                menuManager.MenuStack.Last().StateProperty.Subscribe(state => {
                                    if (state is MenuIdle)
                                    {
                                       
                                        menuManager.TransitionInProgress = false;
                                    }
                                }).DisposeWhenChanged(menuManager.TransitionInProgressProperty, true);
                            });
                    }
                } else
                {
                    if (_debug) { 
                        UnityEngine.Debug.Log("No menu with that name");
                    }
                }
            }
           

        }

        public override void TransitionAdd(MenuManagerViewModel menuManager, string arg)
        {
            // An add during a running transition is dropped, unlike TransitionSimul, which defers
            // it.
            if (menuManager.TransitionInProgress) return;

            base.TransitionAdd(menuManager, arg);

            if (_debug)
                UnityEngine.Debug.Log("Add transition: " + arg);

            _addMenu = true;

            menuManager.TransitionSimul.OnNext(new TransitionSimulCommand { Argument = arg });

            // Cleared right after the forwarded command, so any later TransitionSimul call behaves
            // as a replace.
            _addMenu = false;

           
        }

        public override void TransitionPopup(MenuManagerViewModel menuManager, string arg)
        {
            if (menuManager.TransitionInProgress) return;

            base.TransitionPopup(menuManager, arg);

            if (_debug)
                UnityEngine.Debug.Log("Add popup: " + arg);

            SubMenuViewModel subMenu = menuManager.Menus.FirstOrDefault(menu => menu.Identifier == arg);

            // Unknown pop-up names are ignored, leaving the stack unchanged.
            if (subMenu == null) return;

            // The flag lets TransitionToMenu replace this pop-up instead of stacking another on
            // top of it.
            subMenu.PopUp = true;

            // Pushed without removing or closing the current top menu, which stays under the
            // pop-up.
            menuManager.MenuStack.Add(subMenu);

            subMenu.StateProperty.Subscribe(state => {

                if (_debug)
                    UnityEngine.Debug.Log(subMenu.Identifier + " state changed to: " + state.Name);

                if (state is MenuIdle)
                {
                    //animation of this menu just finished

                    menuManager.TransitionInProgress = false;
                }
            }).DisposeWhenChanged(menuManager.TransitionInProgressProperty, true);
        }

        public override void DisableMenu(MenuManagerViewModel menuManager, MenuDisableType arg)
        {
            if (menuManager.TransitionInProgress) return;

            int count = menuManager.MenuStack.Count;

            if (count == 0)
                return;


            // Held true until the awaited menu finishes, so other transitions are refused during
            // teardown.
            menuManager.TransitionInProgress = true;

            SubMenuViewModel lastMenu = null;

            // AnimateStack waits on the bottom menu and lets every menu animate; AnimateFirst
            // waits on the top menu and skips the others' animations; any other value skips all
            // animations and waits on nothing.
            switch (arg) { 
                case MenuDisableType.AnimateStack:
                    lastMenu = menuManager.MenuStack[0];
                    break;
                case MenuDisableType.AnimateFirst:
                    lastMenu = menuManager.MenuStack[count - 1];
                    break;
            }

            // Removes from the top down, so each index stays valid while the list shrinks.
            for (int i = menuManager.MenuStack.Count-1; i >= 0; i--)
            {
                if (arg != MenuDisableType.AnimateStack)
                {
                    if (arg != MenuDisableType.AnimateFirst || i != count - 1)
                    {
                        menuManager.MenuStack[i].SkipAnimation = true;
                    }
                }

                menuManager.MenuStack.RemoveAt(i);
            }

            // With no menu to wait for, the transition ends at once.
            if (lastMenu == null)
            {
                menuManager.TransitionInProgress = false;
            } else
            {
                // TransitionInProgress stays true until the awaited menu reaches MenuPrimed, once.
                lastMenu.StateProperty.Where(state => state is MenuPrimed)
                    .Take(1)
                    .Subscribe(_ => menuManager.TransitionInProgress = false);
            }

           
            // Focus and MenuActive are cleared right away, before any awaited menu finishes
            // animating.
            menuManager.MenuActive = false;
            menuManager.MenuFocus = null;
            base.DisableMenu(menuManager, arg);

          
        }

        private void CheckSceneTransition(MenuManagerViewModel viewModel, SceneTransition arg)
        {
            // A scene change requested during a menu animation is dropped.
            if (viewModel.TransitionInProgress) return;

            viewModel.BlockHardwareButtons = false;
            // Both blocks are lifted so the new scene's menus accept input and transitions.
            viewModel.BlockTransitions = false;

            // Read before DisableMenu empties the stack; it decides which menus reopen in the next
            // scene. An empty stack gives no focus.
            string focus = viewModel.MenuStack.Count > 0 ? viewModel.MenuStack[viewModel.MenuStack.Count - 1].Identifier : string.Empty;


            // AnimateFirst lets only the top menu animate out and leaves TransitionInProgress true
            // until it reaches MenuPrimed.
            viewModel.DisableMenu.OnNext(new DisableMenuCommand { Argument = MenuDisableType.AnimateFirst });

           

            Publish(new LoadingScreen { IsLoading = true });

            if (viewModel.TransitionInProgress)
            {
                // The load is deferred through a one-shot subscription to
                // TransitionInProgressProperty; the focus captured earlier is passed on.
                viewModel.TransitionInProgressProperty.Take(1).Subscribe(_ => LoadScene(viewModel, arg, focus));

            } else
            {
                LoadScene(viewModel, arg, focus);
            }

           
        }

        private void LoadScene(MenuManagerViewModel viewModel, SceneTransition arg, string focus)
        {
            if (_debug)
                UnityEngine.Debug.Log("Load new scene, focus: " + focus);

            List<string> menuStack = new List<string>();

            // Maps the previous top menu to the stack reopened in MenuScene: empty gives [Garage],
            // Results gives [Garage, Rewards], Pause or Consumables gives [Garage, Race Select],
            // and any other identifier gives an empty list.
            if (focus == string.Empty)
            {
                menuStack.Add("Garage");
            }
            else if (focus == "Results")
            {
                menuStack.AddRange(new string[] { "Garage", "Rewards" });
            }
            else if (focus == "Pause" || focus == "Consumables")
            {
                menuStack.AddRange(new string[] { "Garage", "Race Select" });
            }

            // Unloads using the stored name before CurrentScene is overwritten with the new one.
            this.Publish(new uFrame.Kernel.UnloadSceneCommand { SceneName = viewModel.CurrentScene });

            viewModel.CurrentScene = arg.SceneName;

            // Only MenuScene receives the rebuilt stack as scene settings; other scenes load
            // without it.
            if (arg.SceneName != "MenuScene")
            {
                this.Publish(new uFrame.Kernel.LoadSceneCommand { SceneName = arg.SceneName });
            } else
            {
                this.Publish(new uFrame.Kernel.LoadSceneCommand { SceneName = arg.SceneName, Settings = new MenuSceneSettings { MenuStack = menuStack } });
            }

          
        }
    }
}
