/*
 * Declares the VPN connection's open, close and config-refresh steps as awaitable tasks.
 */
using System.Threading.Tasks;

namespace HeroesVLobby.Managers;

public interface IVpnManager
{
    Task OpenVpnConnection();

    Task CloseVpnConnection(bool force = false);

    Task RefreshVpnConfig();
}
