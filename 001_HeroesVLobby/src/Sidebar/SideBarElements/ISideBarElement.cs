using System.Windows.Media;
using HeroesVLobby.Wrappers;

namespace HeroesVLobby.Sidebar.SideBarElements;

/// <summary>
/// An entry of the side bar: a tab that shows a store in the main window, or a link.
/// </summary>
public interface ISideBarElement
{
    ImageSource Icon { get; }

    string Text { get; }

    Prop<bool> IsSelected { get; set; }

    /// <summary>
    /// False for links, which open a page and leave the selection as it is.
    /// </summary>
    bool IsSelectable { get; }

    Prop<bool> IsEnabled { get; }

    void ExecuteOnClick();

    /// <summary>
    /// Runs before the entry is navigated to.
    /// </summary>
    void PreloadData();
}
