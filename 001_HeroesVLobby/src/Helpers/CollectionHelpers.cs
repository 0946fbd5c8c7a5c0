/*
 * Extension methods that rebuild bindable collections of game version directories and game
 * versions from the shared static state in ConnectionInformation, reading AvailableGameVersions
 * and the GameVersionConfigurations lookup. Each Refresh method clears its target and refills it
 * from a private directory query or from one of the per-directory version lists, so a bound view
 * sees a reset followed by one addition per item. A version's directory always comes from its
 * configuration entry. The object-typed variants add KernelHelper.NullItem so a selector can offer
 * an empty choice.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Enums;
using FileServiceContracts;
using HeroesVLobby.Enums;
using HeroesVLobby.Managers;
using HeroesVLobby.IoC;

namespace HeroesVLobby.Helpers;

public static class CollectionHelpers
{
    /// <summary>
    /// The object overload puts NullItem at index 0 ahead of the directories, so two distinct
    /// directories give a collection of three items.
    /// </summary>
    public static void RefreshGameVersionDirectories(this ObservableCollection<object> collection)
    {
        collection.Clear();
        collection.Add(KernelHelper.NullItem);
        foreach (GameVersionDirectory item in UpToDateGameVersionDirectories())
        {
            collection.Add(item);
        }
    }

    public static void RefreshGameVersionDirectories(this ObservableCollection<GameVersionDirectory> collection)
    {
        collection.Clear();
        foreach (GameVersionDirectory item in UpToDateGameVersionDirectories())
        {
            collection.Add(item);
        }
    }

    /// <summary>
    /// Unlike the other directory refreshes, this reads GameVersionConfigurations rather than
    /// AvailableGameVersions. It keeps only active entries in DisplayNumber order, with Distinct
    /// keeping the first position at which each directory appears.
    /// </summary>
    public static void RefreshActiveGameVersionDirectories(this ObservableCollection<GameVersionDirectory> collection)
    {
        collection.Clear();
        foreach (GameVersionDirectory item in ActiveGameVersionDirectories())
        {
            collection.Add(item);
        }
    }

    public static void RefreshRankedGameVersionDirectories(this ObservableCollection<GameVersionDirectory> collection)
    {
        collection.Clear();
        foreach (GameVersionDirectory item in UpToDateRankedGameVersionDirectories())
        {
            collection.Add(item);
        }
    }

    public static List<GameVersion> GameVersions(this GameVersionDirectory directory)
    {
        List<GameVersion> results = new();
        // The match goes through GetGameVersionDirectory, so an available version with no
        // configuration entry counts as belonging to the default directory value.
        results.AddRange(ConnectionInformation.AvailableGameVersions.Where(gameVersion => gameVersion.GetGameVersionDirectory() == directory));
        return results;
    }

    public static List<GameVersion> ActiveGameVersions(this GameVersionDirectory directory)
    {
        List<GameVersion> results = new();
        // The versions come straight from configuration keys, so an active version that is absent
        // from AvailableGameVersions can still appear here. The list is sorted by DisplayNumber.
        results.AddRange(ConnectionInformation.GameVersionConfigurations.Where(e => e.Value.IsActive).Where(e => e.Value.GameVersionDirectory == directory).OrderBy(e => e.Value.DisplayNumber).Select(e => e.Key));
        return results;
    }

    public static List<GameVersion> RankedGameVersions(this GameVersionDirectory directory)
    {
        List<GameVersion> results = new();
        // The null-conditional access compared with == true drops both versions with no
        // configuration entry and versions whose ranked flag is false.
        results.AddRange(ConnectionInformation.AvailableGameVersions
            .Where(e => ConnectionInformation.GameVersionConfigurations.GetValueOrDefault(e)?.IsRankedEnabled == true)
            .Where(gameVersion => gameVersion.GetGameVersionDirectory() == directory));
        return results;
    }

    public static GameVersionDirectory GetGameVersionDirectory(this GameVersion gameVersion)
    {
        // If the version has no configuration entry, the null-conditional yields null and ?? turns
        // it into default(GameVersionDirectory). Unconfigured versions therefore group under the
        // default directory rather than throwing.
        return ConnectionInformation.GameVersionConfigurations.GetValueOrDefault(gameVersion)?.GameVersionDirectory ?? default;
    }

    public static void RefreshGameVersions(this ObservableCollection<GameVersion> collection, GameVersionDirectory directory)
    {
        collection.Clear();
        directory.GameVersions().ForEach(collection.Add);
    }

    /// <summary>
    /// This fills the collection from ActiveGameVersions, meaning active configured versions in
    /// DisplayNumber order, rather than from GameVersions.
    /// </summary>
    public static void RefreshAllGameVersions(this ObservableCollection<GameVersion> collection, GameVersionDirectory directory)
    {
        collection.Clear();
        directory.ActiveGameVersions().ForEach(collection.Add);
    }

    public static void RefreshRankedGameVersions(this ObservableCollection<GameVersion> collection, GameVersionDirectory directory)
    {
        collection.Clear();
        directory.RankedGameVersions().ForEach(collection.Add);
    }

    /// <summary>
    /// A null directory leaves NullItem as the only entry. A non-null directory lists its available
    /// versions with no NullItem at all, which differs from the object overload of
    /// RefreshGameVersionDirectories.
    /// </summary>
    public static void RefreshGameVersions(this ObservableCollection<object> collection, GameVersionDirectory? directory)
    {
        collection.Clear();
        if (directory != null)
        {
            foreach (GameVersion item in directory.Value.GameVersions())
            {
                collection.Add(item);
            }
        }
        else
        {
            collection.Add(KernelHelper.NullItem);
        }
    }

    public static ObservableCollection<SearchType> AllSearchTypesCollection() => new(Enum.GetValues(typeof(SearchType)).Cast<SearchType>().ToList());
    /// <summary>
    /// NullItem comes first, followed by every SearchType value boxed as object in declaration
    /// order, so N enum members give N+1 items.
    /// </summary>
    public static ObservableCollection<object> AllSearchTypesNullableCollection() => new(new List<object> { KernelHelper.NullItem }.Concat(Enum.GetValues(typeof(SearchType)).Cast<object>()));

    /// <summary>
    /// Refreshed game version directory names reflectively from the <see cref="ConnectionInformation.AvailableGameVersions"/>
    /// </summary>
    /// <returns>Up to date game version directory names.</returns>
    private static List<GameVersionDirectory> UpToDateGameVersionDirectories() => ConnectionInformation.AvailableGameVersions.Select(e => e.GetGameVersionDirectory()).Distinct().ToList();

    /// <summary>
    /// Game version directory names from the <see cref="ConnectionInformation.GameVersionConfigurations"/> whose configuration is active, ordered by display number.
    /// </summary>
    /// <returns>Active game version directory names.</returns>
    private static List<GameVersionDirectory> ActiveGameVersionDirectories() => ConnectionInformation.GameVersionConfigurations.Where(e => e.Value.IsActive).OrderBy(e => e.Value.DisplayNumber).Select(e => e.Value.GameVersionDirectory).Distinct().ToList();

    /// <summary>
    /// Refreshed game version directory names reflectively from the <see cref="ConnectionInformation.AvailableGameVersions"/> whose <see cref="GameVersionConfigurationModel.IsRankedEnabled"/> is <see langword="true"/>
    /// </summary>
    /// <returns>Up to date game version directory names.</returns>
    private static List<GameVersionDirectory> UpToDateRankedGameVersionDirectories() => ConnectionInformation.AvailableGameVersions.Where(e => ConnectionInformation.GameVersionConfigurations.GetValueOrDefault(e)?.IsRankedEnabled == true).Select(e => e.GetGameVersionDirectory()).Distinct().ToList();
}
