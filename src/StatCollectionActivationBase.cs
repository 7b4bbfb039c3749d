/*
 * Plain data holder with a single Active flag, which StatService reads to start or finish a
 * session.
 */
using UnityEngine;

namespace Draterex {
    public class StatCollectionActivationBase {
		private bool _Active;
        
        public bool Active {
            get {
                return _Active;
            }
            set {
                _Active = value;
            }
        }
    }
}
