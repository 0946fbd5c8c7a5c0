using System.Windows.Media;
using HeroesVLobby.Wrappers;

namespace HeroesVLobby.GameWindow.Models;

/// <summary>
/// A creature as the bargaining and striking pages show it. IsFilteredByName hides it while the
/// bargaining name filter doesn't match its name.
/// </summary>
public class CreatureUiModel
{
    public bool IsEnabled { get; set; }

    public int CreatureType { get; set; }

    public string CreatureName { get; set; }

    public ImageSource Image { get; set; }

    public int Level { get; set; }

    public int LoreStage { get; set; }

    public int Available { get; set; }

    public string Stats { get; set; }

    public Prop<bool> IsChecked { get; set; } = new();

    public Prop<bool> IsFilteredByName { get; set; } = new();
}
