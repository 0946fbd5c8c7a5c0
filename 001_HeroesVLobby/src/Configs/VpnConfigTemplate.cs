/*
 * Needed for the Func<string> delegate type used below.
 */
using System;

namespace HeroesVLobby.Configs
{
    /// <summary>
    /// Holds one fixed block of client configuration text and hands it out through a delegate. It
    /// has only const and static members, so callers use it without creating an instance.
    /// </summary>
    public class VpnConfigTemplate
    {
        /// <summary>
        /// Verbatim string literal, so its tabs and line breaks reach the output exactly as
        /// written, and any double quote added to the text would have to be doubled. The nested
        /// declare blocks are brace-delimited and tab-indented, so edits should keep each opening
        /// brace matched by a closing one.
        /// </summary>
        const string template = @"# Software Configuration File
# ---------------------------
# 
# You may edit this file when the VPN Server / Client / Bridge program is not running.
# 
# In prior to edit this file manually by your text editor,
# shutdown the VPN Server / Client / Bridge background service.
# Otherwise, all changes will be lost.
# 
declare root
{
	bool DisableRelayServer false
	bool DontSavePassword false
	bool EnableVPNGateService false
	byte EncryptedPassword ENCRYPTED_PASSWORD_PLACEHOLDER
	bool HideVPNGateServiceMessage false
	bool PasswordRemoteOnly false
	string UserAgent Mozilla/5.0$20(Windows$20NT$206.3;$20WOW64;$20rv:29.0)$20Gecko/20100101$20Firefox/29.0
	uint UseSecureDeviceId 0

	declare AccountDatabase
	{
		declare Account0
		{
			bool CheckServerCert false
			uint64 CreateDateTime 1686806687978
			uint64 LastConnectDateTime 1688966495247
			string ShortcutKey 90E8E6EEF3408DE01C276B3E4F741852752D0B27
			bool StartupAccount false
			uint64 UpdateDateTime 1688003497806

			declare ClientAuth
			{
				uint AuthType 3
				byte ClientCert CLIENT_CERT_PLACEHOLDER
				byte ClientKey CLIENT_KEY_PLACEHOLDER
				string Username vpnuser
			}
			declare ClientOption
			{
				string AccountName Heroes_V_Lobby_Server
				uint AdditionalConnectionInterval 1
				uint ConnectionDisconnectSpan 0
				string DeviceName VPN
				bool DisableQoS false
				bool HalfConnection true
				bool HideNicInfoWindow false
				bool HideStatusWindow false
				string Hostname vpn.example
				string HubName gamehub
				uint MaxConnection 8
				bool NoRoutingTracking false
				bool NoTls1 false
				bool NoUdpAcceleration false
				uint NumRetry 0
				uint Port 5555
				uint PortUDP 0
				string ProxyName $
				byte ProxyPassword $
				uint ProxyPort 0
				uint ProxyType 0
				string ProxyUsername $
				bool RequireBridgeRoutingMode true
				bool RequireMonitorMode false
				uint RetryInterval 5
				bool UseCompress false
				bool UseEncrypt true
			}
		}
	}
	declare ClientManagerSetting
	{
		bool EasyMode false
		bool LockMode false
	}
	declare CommonProxySetting
	{
		string ProxyHostName $
		uint ProxyPort 0
		uint ProxyType 0
		string ProxyUsername $
	}
	declare Config
	{
		bool AllowRemoteConfig false
		uint64 AutoDeleteCheckDiskFreeSpaceMin 8589934592
		string KeepConnectHost keepalive.softether.org
		uint KeepConnectInterval 50
		uint KeepConnectPort 80
		uint KeepConnectProtocol 1
		bool NoChangeWcmNetworkSettingOnWindows8 false
		bool UseKeepConnect false
	}
	declare RootCA
	{
	}
}
";

        /// <summary>
        /// A public static field holding a lambda rather than a method, so other code can assign a
        /// different delegate at runtime. The default lambda returns the constant unchanged,
        /// including the uppercase tokens in the password, certificate and key entries.
        /// </summary>
        public static Func<string> CreateVpnConfig = () => template;
    }
}
