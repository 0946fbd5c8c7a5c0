/*
 * Tracks the selected sidebar tab and routes clicks. A null element is ignored, and every other
 * element runs its click action. Only selectable elements clear the previous selection, become
 * current, raise NavigateToElement for the container's marker, and are then marked selected.
 */
using HeroesVLobby.Sidebar.SideBarElements;

namespace HeroesVLobby.Sidebar;

public static class SideBarManager
{
    public static ISideBarElement CurrentlySelected { get; private set; }

    public static event SideBarEventHandler NavigateToElement;

    public static void Navigate(ISideBarElement element)
    {
        if (element == null)
            return;
        if (CurrentlySelected != null && element.IsSelectable)
            CurrentlySelected.IsSelected.Value = false;
        element.ExecuteOnClick();
        if (!element.IsSelectable)
            return;
        CurrentlySelected = element;
        NavigateToElement?.Invoke(element);
        element.IsSelected.Value = true;
    }

    public delegate void SideBarEventHandler(ISideBarElement element);
}
