namespace HeroesVLobby.StatisticsWindow
{
    /// <summary>
    /// The statistics screen. Its view declares no content, so there is nothing to load or refresh;
    /// the members are those the sidebar and GameVersionManager call.
    /// </summary>
    public class StatisticsWindowStore
    {
        public void Preload()
        {
        }

        public void Refresh()
        {
        }
    }
}
