using System.Security.Cryptography;
using System.Text;

namespace HeroesVLobby.Configs;

/// <summary>
/// Keeps the email and password of <see cref="AuthSettings"/> protected with DPAPI for the current
/// Windows user, with the settings' own Entropy as the extra secret.
/// </summary>
public static class AuthSettingsProtection
{
    public static void SetCredentials(this AuthSettings authSettings, string email, string password)
    {
        authSettings.Entropy ??= RandomNumberGenerator.GetBytes(16);
        authSettings.Email = Protect(email, authSettings.Entropy);
        authSettings.Password = Protect(password, authSettings.Entropy);
    }

    /// <summary>
    /// False when nothing is stored (first start, after logout) or when the stored values were
    /// protected by another Windows user.
    /// </summary>
    public static bool TryGetCredentials(this AuthSettings authSettings, out string email, out string password)
    {
        email = Unprotect(authSettings.Email, authSettings.Entropy);
        password = Unprotect(authSettings.Password, authSettings.Entropy);
        return email != null && password != null;
    }

    private static byte[] Protect(string text, byte[] entropy)
    {
        return ProtectedData.Protect(Encoding.UTF8.GetBytes(text), entropy, DataProtectionScope.CurrentUser);
    }

    private static string Unprotect(byte[] data, byte[] entropy)
    {
        if (data == null)
        {
            return null;
        }

        try
        {
            return Encoding.UTF8.GetString(ProtectedData.Unprotect(data, entropy, DataProtectionScope.CurrentUser));
        }
        catch (CryptographicException)
        {
            return null;
        }
    }
}
