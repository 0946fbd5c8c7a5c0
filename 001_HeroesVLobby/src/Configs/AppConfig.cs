/*
 * Plain settings holder with five auto-properties and no defaults or validation, so ServerUrl
 * stays null until assigned.
 */
using HOMM5.Localization;

namespace HeroesVLobby.Configs;

public class AppConfig
{
    public string ServerUrl { get; set; }

    public bool IsUpdateDisabled { get; set; }

    public bool IsSelfUpdateDisabled { get; set; }

    public bool IsMultiInstancesEnabled { get; set; }

    public bool DevMode { get; set; }
}
