/*
 * Holds the system loader that registers view model managers and controllers for progressive
 * actors and stats, plus plain data classes with get/set properties. The loader's controller
 * properties accept an injected instance and otherwise create one from the container on first
 * read, so Load registers whatever the getter yields. ActorProgress carries the actor name, stat
 * name and point amount that ProgressionService consumes as an event.
 */
using UnityEngine;
using System;
using UniRx;
using System.Xml.Serialization;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.IOC;
namespace Draterex {
    /// <summary>
    /// The loader for Progression
    /// </summary>
    public class ProgressionSystemLoaderBase : uFrame.Kernel.SystemLoader {
        /// <summary>
        /// Backing field for the lazily created controller; null until it is injected or first
        /// read.
        /// </summary>
        private ProgressiveActorController _ProgressiveActorController;
        
        private ProgressiveStatController _ProgressiveStatController;

        /// <summary>
        /// If injection leaves the field empty, the getter creates the controller from the
        /// container once and reuses it afterward; assigning null forces a new one on the next
        /// read.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual ProgressiveActorController ProgressiveActorController {
            get {
                if ((this._ProgressiveActorController == null)) {
                    this._ProgressiveActorController = this.Container.CreateInstance(typeof(ProgressiveActorController)) as ProgressiveActorController;
                }
                return this._ProgressiveActorController;
            }
            set {
                this._ProgressiveActorController = value;
            }
        }

        /// <summary>
        /// Mirrors the actor controller property: an injected value wins, otherwise one is created
        /// on first read and cached.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual ProgressiveStatController ProgressiveStatController {
            get {
                if ((this._ProgressiveStatController == null)) {
                    this._ProgressiveStatController = this.Container.CreateInstance(typeof(ProgressiveStatController)) as ProgressiveStatController;
                }
                return this._ProgressiveStatController;
            }
            set {
                this._ProgressiveStatController = value;
            }
        }
        /// <summary>
        /// Registers each view model manager before its controller, actors first and then stats;
        /// reading the controller properties here triggers their lazy creation when nothing was
        /// injected.
        /// </summary>
        public override void Load() {
            this.Container.RegisterViewModelManager<ProgressiveActorViewModel>(new uFrame.MVVM.ViewModelManager<ProgressiveActorViewModel>());
            this.Container.RegisterController<ProgressiveActorController>(this.ProgressiveActorController);
            this.Container.RegisterViewModelManager<ProgressiveStatViewModel>(new uFrame.MVVM.ViewModelManager<ProgressiveStatViewModel>());
            this.Container.RegisterController<ProgressiveStatController>(this.ProgressiveStatController);
        }
    }
    /// <summary>
    /// Base model for the ProgressiveProperty
    /// </summary>
    public class ProgressivePropertyBase {
        /// <summary>
        /// The StatIdentifier Backing Field
        /// </summary>
        private string _StatIdentifier;

        /// <summary>
        /// The CurrentLevel Backing Field
        /// </summary>
        private int _CurrentLevel;

        /// <summary>
        /// The MaxLevel Backing Field
        /// </summary>
        private int _MaxLevel;

        /// <summary>
        /// The ProgressInLevel Backing Field
        /// </summary>
        private int _ProgressInLevel;

        /// <summary>
        /// The NextLevelCost Backing Field
        /// </summary>
        private int _NextLevelCost;

        /// <summary>
        /// The CurrentMaxLevel Backing Field
        /// </summary>
        private int _CurrentMaxLevel;

        public string StatIdentifier {
            get {
                return this._StatIdentifier;
            }
            set {
                this._StatIdentifier = value;
            }
        }

        public int CurrentLevel {
            get {
                return _CurrentLevel;
            }
            set {
                _CurrentLevel = value;
            }
        }

        public int MaxLevel {
            get {
                return _MaxLevel;
            }
            set {
                _MaxLevel = value;
            }
        }

        public int ProgressInLevel {
            get {
                return _ProgressInLevel;
            }
            set {
                _ProgressInLevel = value;
            }
        }

        public int NextLevelCost {
            get {
                return _NextLevelCost;
            }
            set {
                _NextLevelCost = value;
            }
        }

        public int CurrentMaxLevel {
            get {
                return _CurrentMaxLevel;
            }
            set {
                _CurrentMaxLevel = value;
            }
        }
    }
    /// <summary>
    /// Base model for the ActorProgress
    /// </summary>
    public class ActorProgressBase {
        /// <summary>
        /// The Actor Backing Field
        /// </summary>
        private string _Actor;
        
        /// <summary>
        /// The Progress Backing Field
        /// </summary>
        private int _Progress;

        /// <summary>
        /// The Stat Backing Field
        /// </summary>
        private string _Stat;

        /// <summary>
        /// Matched against actor identifiers and used as the actor's save tag in
        /// ProgressionService.
        /// </summary>
        public string Actor {
            get {
                return this._Actor;
            }
            set {
                this._Actor = value;
            }
        }

        /// <summary>
        /// Points to add; zero or negative values change no levels but still cause a save.
        /// </summary>
        public int Progress {
            get {
                return this._Progress;
            }
            set {
                this._Progress = value;
            }
        }

        /// <summary>
        /// Compared with stat identifiers; an unknown name makes the handler return without saving.
        /// </summary>
        public string Stat {
            get {
                return this._Stat;
            }
            set {
                this._Stat = value;
            }
        }
    }
    /// <summary>
    /// The ActorProgress class.
    /// </summary>
    public class ActorProgress : ActorProgressBase {
    }
    public class ProgressiveProperty : ProgressivePropertyBase {
    }
}
