// GameSavesManager imports HeroesVLobby.Windows, MatchFoundWindow and VpnManager import
// HeroesVLobby.Properties, and nothing is used from either. A namespace exists only with a type in it.

namespace HeroesVLobby.Windows
{
    internal static class NamespaceMarker
    {
    }
}

namespace HeroesVLobby.Properties
{
    internal static class NamespaceMarker
    {
    }
}
