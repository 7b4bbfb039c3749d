// Stand-in for Unity IAP's UnityEngine.Purchasing namespace, which the store part only imports (nothing in it is used).
namespace UnityEngine.Purchasing { internal static class NamespaceMarker { } }
