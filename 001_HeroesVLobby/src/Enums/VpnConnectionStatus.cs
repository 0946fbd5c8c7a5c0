namespace HeroesVLobby.Enums;

/// <summary>
/// State of the game VPN shown by the VPN converters. Disconnected is the default value.
/// </summary>
public enum VpnConnectionStatus
{
    Disconnected,
    Connecting,
    Connected,
    ConnectionError,
    IsNotConfigured,
    Disabled
}
