/*
 * Builds the persistent kernel host object and reports what it contains. Build creates one root
 * and gives it one child per component type in a fixed order: ValueLoaderService first, then every
 * entry of Loaders, then every entry of Services. Only after all those children exist does it add
 * the uFrameKernel component to the root, and then it registers the ValueLoaderService instance in
 * the kernel container. Describe reads the finished hierarchy back as one line of loader and
 * service type names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using uFrame.Kernel;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The kernel scene: a uFrameKernel object whose children hold every system loader and every
    /// service, in the order the kernel starts them.
    /// </summary>
    public static class KernelScene
    {
        /// <summary>System loaders, in child order.</summary>
        public static readonly Type[] Loaders =
        {
            typeof(Draterex.GameCoreLoader),
            typeof(Draterex.TMRCoreSystemLoader),
            typeof(Draterex.TMRUILoader),
            typeof(Draterex.MenuSystemLoader),
            typeof(Draterex.SettingsSystemLoader),
            typeof(Draterex.EnergySystemLoader),
            typeof(Draterex.ConsumableSystemLoader),
            typeof(Draterex.ProgressionSystemLoader),
            typeof(Draterex.RaceManagementSystemLoader),
            typeof(Draterex.TutorialSystemLoader),
            typeof(Draterex.GameStoreSystemLoader),
            typeof(Draterex.AdSystemLoader),
            typeof(Draterex.CameraSystemLoader),
        };

        /// <summary>Services, in child order. ValueLoaderService comes first and is registered by instance.</summary>
        public static readonly Type[] Services =
        {
            typeof(Draterex.SettingsService),
            typeof(Draterex.StatService),
            typeof(Draterex.ProgressionService),
            typeof(Draterex.InventoryService),
            typeof(Draterex.PurchaseService),
            typeof(Draterex.AdService),
            typeof(Draterex.EnergyService),
            typeof(Draterex.ConsumableService),
            typeof(Draterex.TMRCoreService),
            typeof(Draterex.RaceManagerService),
            typeof(Draterex.GameStoreService),
            typeof(Draterex.TutorialService),
        };

        public static GameObject Build()
        {
            var root = new GameObject("uFrameKernel");
            // DontDestroyOnLoad keeps the root and every child under it alive across scene loads.
            UnityEngine.Object.DontDestroyOnLoad(root);
            // ValueLoaderService is created before every loader and service, so it is the root's
            // first child. Its component is kept for the container registration at the end.
            var values = Child(root, typeof(ValueLoaderService));
            foreach (var type in Loaders) Child(root, type);
            foreach (var type in Services) Child(root, type);
            // The kernel component is added last, once every loader and service child is already
            // in place under the root.
            root.AddComponent<uFrameKernel>();
            // The instance is registered under its own type with no name.
            uFrameKernel.Container.RegisterInstance(typeof(ValueLoaderService), values, null, false);
            return root;
        }

        private static Component Child(GameObject root, Type type)
        {
            // Each child is named after its component type, e.g. a child called "SettingsService"
            // holding a SettingsService.
            var child = new GameObject(type.Name);
            child.transform.SetParent(root.transform);
            return child.AddComponent(type);
        }

        public static string Describe(GameObject kernel)
        {
            // GetComponentsInChildren walks the hierarchy in child order, so names come out in
            // build order, e.g. "loaders [GameCoreLoader, TMRCoreSystemLoader, ...], services
            // [SettingsService, ...]".
            var loaders = kernel.GetComponentsInChildren<SystemLoader>().Select(l => l.GetType().Name);
            var services = kernel.GetComponentsInChildren<SystemServiceMonoBehavior>().Select(s => s.GetType().Name);
            return "loaders [" + string.Join(", ", loaders) + "], services [" + string.Join(", ", services) + "]";
        }
    }
}
