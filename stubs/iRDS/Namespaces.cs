// Stand-in for the iRDS namespace that the game's files only import (its IRDS* types are global).
namespace iRDS { internal static class NamespaceMarker { } }
