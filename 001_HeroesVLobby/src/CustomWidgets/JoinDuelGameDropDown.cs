using System.Windows.Controls;

namespace HeroesVLobby.CustomWidgets;

/// <summary>
/// Placed in the settings header; nothing in the client gives it content or behaviour, so it
/// shows nothing.
/// </summary>
public class JoinDuelGameDropDown : Control
{
}
