using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;
using uFrame.Kernel;
using uFrame.IOC;
using uFrame.MVVM;

namespace Draterex {
    /// <summary>
    /// Keeps each owner's resources (the player's "Gold", for example) and stores every count with
    /// Easy Save as soon as it changes.
    /// </summary>
    public class InventoryService : SystemServiceMonoBehavior {
        private const string _fileName = "Inventory";

        private List<InventoryResourceViewModel> _resources = new List<InventoryResourceViewModel>();

        /// <summary>
        /// Looks in the cache first, then builds the resource from the save file (0 when it was
        /// never saved). This never returns null.
        /// </summary>
        public InventoryResourceViewModel GetResource(string owner, string resourceName) {
            string id = owner + "_" + resourceName;
            var resource = _resources.FirstOrDefault(res => res.Identifier == id);
            if (resource != null)
                return resource;

            string path = _fileName + "?tag=" + id;
            resource = this.CreateViewModel<InventoryResourceViewModel>(null);
            resource.Identifier = id;
            if (ES2.Exists(path))
                resource.Count = ES2.Load<int>(path);

            resource.CountProperty.Subscribe(count => ES2.Save<int>(count, path));
            _resources.Add(resource);
            return resource;
        }

        /// <summary>
        /// Takes amount from the owner's resource. With too little, nothing is taken and the answer
        /// is false.
        /// </summary>
        public bool RemoveResource(string owner, string resourceName, int amount) {
            var resource = GetResource(owner, resourceName);
            if (resource.Count < amount)
                return false;

            resource.Count -= amount;
            return true;
        }
    }
}
