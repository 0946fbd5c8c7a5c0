/*
 * Base for tabs: the shared loading flag, plus an empty preload hook to override.
 */
using HeroesVLobby.Managers;

namespace HeroesVLobby.Sidebar.SideBarElements;

public class SideBarElementBase
{
    public Wrappers.Prop<bool> IsLoading => ConnectionInformation.IsLoading;
    public virtual void PreloadData() { }
}
