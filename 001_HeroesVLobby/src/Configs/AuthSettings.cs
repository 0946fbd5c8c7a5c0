/*
 * Holds credential fields as raw byte arrays, and VpnCredentials starts as a new non-null
 * instance.
 */
using AuthContracts;

namespace HeroesVLobby.Configs;

public class AuthSettings
{
    public byte[] Entropy { get; set; }

    public byte[] Email { get; set; }

    public byte[] Password { get; set; }

    public VpnCredentials VpnCredentials { get; set; } = new();
}
