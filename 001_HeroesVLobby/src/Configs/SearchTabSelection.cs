using Enums;
using HeroesVLobby.Enums;

namespace HeroesVLobby.Configs;

/// <summary>
/// The choices of the last search, restored by the search tabs and shown by the waiting tab.
/// </summary>
public class SearchTabSelection
{
    public SearchType SearchType { get; set; }

    public GameVersionDirectory GameVersionDirectory { get; set; }

    public GameVersion GameVersion { get; set; }

    public AmountOfPlayers AmountOfPlayers { get; set; }

    public string Tag { get; set; }

    public RankedQueueMode RankedQueueMode { get; set; }
}
