using System.Diagnostics;
using HeroesVLobby.Helpers;

namespace HeroesVLobby.Сmd
{
    /// <summary>
    /// Commands written into the redirected input of a cmd.exe started in the VPN client folder.
    /// </summary>
    public static class ProcessExtensions
    {
        /// <summary>
        /// Windows service of the bundled VPN client.
        /// </summary>
        private const string vpnClientService = "SEVPNCLIENT";

        /// <summary>
        /// Services of other virtual-LAN clients, stopped while the lobby's VPN runs so the game
        /// does not pick their network.
        /// </summary>
        private static readonly string[] otherVpnServices = { "Hamachi2Svc", "RvControlSvc" };

        public static void StopOtherVpnServices(this Process cmd)
        {
            foreach (var service in otherVpnServices)
            {
                cmd.StandardInput.WriteLine($"net stop {service}");
            }
        }

        public static void StartOtherVpnServices(this Process cmd)
        {
            foreach (var service in otherVpnServices)
            {
                cmd.StandardInput.WriteLine($"net start {service}");
            }
        }

        /// <summary>
        /// With install, the VPN client registers its service first (first-run configuration).
        /// </summary>
        public static void StartWindowsService(this Process cmd, bool install)
        {
            if (install)
            {
                cmd.StandardInput.WriteLine($"\"{PathHelper.VpnClientExe}\" /install");
            }

            cmd.StandardInput.WriteLine($"net start {vpnClientService}");
        }

        public static void StopWindowsService(this Process cmd)
        {
            cmd.StandardInput.WriteLine($"net stop {vpnClientService}");
        }

        public static void KillVpnUi(this Process cmd)
        {
            cmd.StandardInput.WriteLine($"taskkill /F /IM {PathHelper.vpnManagerName}");
        }
    }
}
