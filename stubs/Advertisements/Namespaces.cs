// Stand-in for Unity Ads' UnityEngine.Advertisements namespace, which the generated views only import.
namespace UnityEngine.Advertisements { internal static class NamespaceMarker { } }
