namespace HeroesVLobby.Converters;

/// <summary>
/// The tooltip of a game version in the drop-down: its name in words, as the title shows it.
/// </summary>
public class GameVersionDropDownToolTipConverter : GameVersionDropDownTitleConverter
{
}
