using FileServiceContracts;
using Grpc.Core;
using HeroesVLobby.Enums;
using HeroesVLobby.IoC;
using HeroesVLobby.Wrappers;

namespace HeroesVLobby.Managers
{
    /// <summary>
    /// Represents connection information for the application, including user details and connection status.
    /// </summary>
    public static class ConnectionInformation
    {
        public static long Id { get; set; }
        public static string AuthToken { get; set; }

        public static Prop<string> UserName { get; set; } = new();
        public static Prop<long?> AvatarId { get; set; } = new();
        public static Prop<bool> IsGameInitialized { get; set; } = new();
        public static Prop<bool> IsLoading { get; set; } = new();
        public static bool IsOfflineMode { get; set; }

        public static bool IsSuperAdmin { get; set; }
        public static bool IsModerator { get; set; }
        public static List<global::Enums.GameVersion> UserAdminModes { get; set; } = [];

        public static readonly List<global::Enums.GameVersion> AvailableGameVersions = [];
        public static Dictionary<global::Enums.GameVersion, GameVersionConfigurationModel> GameVersionConfigurations = [];

        /// <summary>
        /// Gets the authorization header for server requests.
        /// </summary>
        public static Metadata AuthHeader
        {
            get
            {
                // A new Metadata is built on every read, so callers may add entries without
                // changing the headers other requests get.
                var headers = new Metadata();
                // The token is read at call time; a null token gives a bare "Bearer " value.
                headers.Add("authorization", $"Bearer {AuthToken}");
                // The language is also read per call, so a changed setting applies from the next
                // request on.
                headers.Add("localization", KernelHelper.UserSettings.Language.ToString());

                return headers;
            }
        }
        /// <summary>
        /// Gets the authorization header for server requests, extended with the user id.
        /// </summary>
        public static Func<Metadata> ExtendedAuthHeader => () =>
        {
            // This works on a fresh copy from AuthHeader, so the "id" entry never leaks into plain
            // AuthHeader results.
            var headers = AuthHeader;
            // With no user set, GetValueOrDefault sends the type's default as the id.
            headers.Add("id", $"{KernelHelper.Get<IRegisterManager>().GetUser().GetValueOrDefault()}");
            return headers;
        };
        /// <summary>
        /// Gets or sets the expiration date for ranked restrictions.
        /// </summary>
        public static DateTime? RankedRestrictionExpirationDate { get; set; } = default(DateTime);
        /// <summary>
        /// Gets or sets the status of the VPN connection.
        /// </summary>
        public static Prop<VpnConnectionStatus> VpnConnectionStatus { get; set; } = new();

        /// <summary>
        /// Google Cloud Credentials
        /// </summary>
        public static GoogleCloudCredentials GoogleCloudCredentials { get; set; } = new();
    }
}
