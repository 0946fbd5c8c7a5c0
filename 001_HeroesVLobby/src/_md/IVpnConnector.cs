namespace HeroesVLobby.Сmd
{
    /// <summary>
    /// Drives the bundled VPN client. The namespace is spelled with a Cyrillic С, as VpnConnector's.
    /// </summary>
    public interface IVpnConnector
    {
        Task Connect(string vpnConnectionName, bool force = false);

        void DeactivateConnector();

        void StopWindowsService();

        Task Disconnect(string vpnConnectionName);

        Task<bool> Configure(string vpnConnectionName);

        Task<bool> IsConnected();
    }
}
