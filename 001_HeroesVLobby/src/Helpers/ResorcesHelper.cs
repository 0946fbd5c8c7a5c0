/*
 * Fetches an application resource by key, cast to the requested type.
 */
namespace HeroesVLobby.Helpers
{
    using System.Windows;

    public static class ResorcesHelper
    {
        public static T GetResource<T>(string key)
        {
            return (T)Application.Current.Resources[key];
        }
    }
}
