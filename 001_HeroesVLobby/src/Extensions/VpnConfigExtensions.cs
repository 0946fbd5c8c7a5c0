using AuthContracts;

namespace HeroesVLobby.Extensions;

public static class VpnConfigExtensions
{
    /// <summary>
    /// Puts the credentials the server gave at login in place of the VPN config template's
    /// placeholders. Without credentials (logged out) the placeholders are left empty.
    /// </summary>
    public static string FillVpnCredentials(this string config, VpnCredentials credentials)
    {
        return config.Replace("ENCRYPTED_PASSWORD_PLACEHOLDER", credentials?.EncryptedPassword ?? string.Empty)
                     .Replace("CLIENT_CERT_PLACEHOLDER", credentials?.ClientCert ?? string.Empty)
                     .Replace("CLIENT_KEY_PLACEHOLDER", credentials?.ClientKey ?? string.Empty);
    }
}
