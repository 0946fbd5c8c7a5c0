/*
 * Holds the lobby screen's state: the online-user list, four chat channels and the search panel
 * that the lobby view binds to. Incoming chat messages are routed into one collection per game
 * version, and ChatItems points at whichever collection the active tab shows; the tab choice is
 * saved to user settings. Online users live both in a dictionary keyed by id and in an
 * ObservableCollection kept in sorted order, and every status update removes the user's row and
 * reinserts it. The search panel shows the normal or ranked search store, or a single waiting
 * store while a search runs, and each refresh recomputes whether finding a game is allowed.
 * LobbyWindow itself only loads its XAML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using LobbyServiceContracts;
using System.Collections.ObjectModel;
using Enums;
using HeroesVLobby.Enums;
using HeroesVLobby.Extensions;
using HeroesVLobby.Helpers;
using HeroesVLobby.IoC;
using HeroesVLobby.LobbyWindow.SearchTabs;
using HeroesVLobby.Managers;
using HeroesVLobby.Wrappers;
using HOMM5.Localization;

namespace HeroesVLobby.LobbyWindow;

public partial class LobbyWindow : UserControl
{
    public LobbyWindow()
    {
        InitializeComponent();
    }
}

public class LobbyWindowStore
{
    /// <summary>
    /// Mirrors OnlineUsers by user id and holds the same instances, so both must be changed
    /// together.
    /// </summary>
    public readonly Dictionary<long, UserItemModel> OnlineUsersById = new();
    public Prop<bool> IsFindGameEnabled { get; set; }
    public Prop<string> Message { get; set; }
    public RelayCommand SendMessageCommand { get; set; }
    public Prop<ObservableCollection<Models.ChatItemModel>> ChatItems { get; set; }
    public ObservableCollection<UserItemModel> OnlineUsers { get; set; }
    public Prop<bool> IsSearchInProgress { get; set; }

    public ObservableCollection<Models.ChatItemModel> GeneralChatItems { get; set; }
    public Prop<bool> IsGeneralChat { get; set; }
    public RelayCommand GeneralChat { get; set; }


    public ObservableCollection<Models.ChatItemModel> EngChatItems { get; set; }
    public Prop<bool> IsEngChat { get; set; }
    public RelayCommand EngChat { get; set; }

    public ObservableCollection<Models.ChatItemModel> UniverseChatItems { get; set; }
    public Prop<bool> IsUniverseChat { get; set; }
    public RelayCommand UniverseChat { get; set; }

    public ObservableCollection<Models.ChatItemModel> RtaChatItems { get; set; }
    public Prop<bool> IsRtaChat { get; set; }
    public RelayCommand RtaChat { get; set; }

    /// <summary>
    /// Stamped on every outgoing chat message; the general tab uses GameVersion.All.
    /// </summary>
    public GameVersion CurrentChatTab { get; set; }

    public Prop<object?> CurrentView { get; set; }

    public ObservableCollection<SearchType> SearchTypes { get; set; }
    public Prop<SearchType> SelectedSearchType { get; set; }
    public RelayCommand SearchTypeChangedCommand { get; set; }

    /// <summary>
    /// The command parameter is cast straight to long, so it must be a boxed user id. One instance
    /// is shared by every user row.
    /// </summary>
    private readonly RelayCommand OpenProfileCommand = new(e => KernelHelper.LoadProfile(((long)e)), null);

    public LobbyWindowStore()
    {
        // Restores the saved search type, or Normal when no selection has been saved.
        SearchTypes = CollectionHelpers.AllSearchTypesCollection();
        SelectedSearchType = new Prop<SearchType>
        {
            Value = KernelHelper.UserSettings.SearchTabSelection?.SearchType ?? SearchType.Normal
        };
        CurrentView = new();
        ChatItems = new();
        OnlineUsers = new ObservableCollection<UserItemModel>();
        GeneralChatItems = new ObservableCollection<Models.ChatItemModel>();
        IsGeneralChat = new Prop<bool>();
        EngChatItems = new ObservableCollection<Models.ChatItemModel>();
        IsEngChat = new Prop<bool>();
        UniverseChatItems = new ObservableCollection<Models.ChatItemModel>();
        IsUniverseChat = new Prop<bool>();
        RtaChatItems = new ObservableCollection<Models.ChatItemModel>();
        IsRtaChat = new Prop<bool>();
        // The general channel is only the starting value; SwitchChatTab at the end of the
        // constructor replaces it with the saved tab.
        ChatItems.Value = GeneralChatItems;
        
        Message = new();
        IsFindGameEnabled = new();
         IsSearchInProgress = new();
        SendMessageCommand = new RelayCommand(e =>
        {
            // The text is read before Message is cleared, so the cleared value is never the one
            // sent.
            var message = Message.Value;
            KernelHelper.Get<GrpcConnectionManager>().WriteMessage(new RequestMessage()
            {
                NewLobbyChatItem = new LobbyChatItem()
                {
                    Text = message,
                    GameVersion = CurrentChatTab
                }
            });

            // Clearing the text also makes the can-execute check (non-whitespace text) false until
            // the user types again.
            Message.Value = "";
        }, _ => !string.IsNullOrWhiteSpace(Message?.Value));


        GeneralChat = new RelayCommand(_ => SwitchChatTab(GameVersion.All), null);
        EngChat = new RelayCommand(_ => SwitchChatTab(GameVersion.Eng), null);
        UniverseChat = new RelayCommand(_ => SwitchChatTab(GameVersion.Universe), null);
        RtaChat = new RelayCommand(_ => SwitchChatTab(GameVersion.Rta), null);

        SearchTypeChangedCommand = new RelayCommand(e =>
        {
            // While a search runs, the waiting view stays in place and a change of search type is
            // not applied until RefreshSearchTab runs with no search.
            if (IsSearchInProgress.Value)
            {
                return;
            }

            CurrentView.Value = SelectedSearchType.Value == SearchType.Normal
                ? KernelHelper.Get<NormalSearchStore>()
                : KernelHelper.Get<RankedSearchStore>();
        }, null);

        // Must come after SearchTypeChangedCommand is assigned, because with no search in progress
        // RefreshSearchTab executes that command.
        RefreshSearchTab();
        // Restoring the saved tab also writes it back to user settings.
        SwitchChatTab(KernelHelper.UserSettings.ChatTab);
    }

    private void SwitchChatTab(GameVersion gameVersion)
    {
        CurrentChatTab = gameVersion;

        switch (gameVersion)
        {
            case GameVersion.Universe:
                ChatItems.Value = UniverseChatItems;
                IsUniverseChat.Value = true;
                break;
            case GameVersion.Eng:
                ChatItems.Value = EngChatItems;
                IsEngChat.Value = true;
                break;
            case GameVersion.Rta:
                ChatItems.Value = RtaChatItems;
                IsRtaChat.Value = true;
                break;
            // Covers GameVersion.All and any other value not listed, so unknown versions fall back
            // to the general channel.
            default:
                ChatItems.Value = GeneralChatItems;
                IsGeneralChat.Value = true;
                break;
        }

        KernelHelper.UpdateUserSettings(userSettings => userSettings.ChatTab = gameVersion);
    }

    public void AddChatItem(LobbyChatItem lobbyChatItem)
    {
        var chatItemModel = lobbyChatItem.ToChatItemModel();

        // Routing uses the message's own version, not the active tab. For example, an Rta message
        // that arrives while General is shown is stored in RtaChatItems and appears when the user
        // switches to that tab.
        switch (lobbyChatItem.GameVersion)
        {
            case GameVersion.Universe:
                UniverseChatItems.Add(chatItemModel);
                break;
            case GameVersion.Rta:
                RtaChatItems.Add(chatItemModel);
                break;
            case GameVersion.Eng:
                EngChatItems.Add(chatItemModel);
                break;
            default:
                GeneralChatItems.Add(chatItemModel);
                break;
        }
    }

    public void ClearCollections()
    {
        // The dictionary and the list are cleared together so an id lookup never finds a row that
        // is no longer shown.
        OnlineUsersById.Clear();
        OnlineUsers.Clear();
        ChatItems.Value.Clear();
        GeneralChatItems.Clear();
        EngChatItems.Clear();
        UniverseChatItems.Clear();
        RtaChatItems.Clear();
    }

    public void RemoveConnectedUser(UserInfo userInfo)
    {
        // An id that is not in the list is ignored.
        if (!OnlineUsersById.TryGetValue(userInfo.Id, out var userItemModel))
        {
            return;
        }

        OnlineUsersById.Remove(userInfo.Id);
        OnlineUsers.Remove(userItemModel);
    }

    public void UpdateUserStatus(OnlineUserModel onlineUserModel)
    {
        // The existing row is taken out so it can be reinserted at the position for its new
        // status. The same instance stays in the dictionary.
        if (OnlineUsersById.TryGetValue(onlineUserModel.Id, out var userItemModel))
        {
            OnlineUsers.Remove(userItemModel);
        }
        else
        {
            // Name, avatar, type and id are set only when the user first appears. Later updates
            // change only status, game version and status text.
            userItemModel = new UserItemModel(OpenProfileCommand)
            {
                UserName = onlineUserModel.UserName,
                AvatarId = onlineUserModel.AvatarId,
                UserType = onlineUserModel.UserType,
                UserId = onlineUserModel.Id
            };
            OnlineUsersById.Add(onlineUserModel.Id, userItemModel);
        }

        // For example, InSearch with GameVersion.Rta fills the SEARCHING_GAME template with the
        // short name of Rta. Statuses not listed get empty text.
        userItemModel.Status.Value = onlineUserModel.Status switch
        {
            UserStatus.Online => AppLocalization.ClientQueryString("CLIENT/USERS_INFO/ONLINE"),
            UserStatus.InSearch =>
                string.Format(AppLocalization.ClientQueryString("CLIENT/USERS_INFO/SEARCHING_GAME"), onlineUserModel.GameVersion.GetShortName()),
            UserStatus.InGame =>
                string.Format(AppLocalization.ClientQueryString("CLIENT/USERS_INFO/PLAYING"), onlineUserModel.GameVersion.GetShortName()),
            _ => ""
        };

        userItemModel.GameVersion = onlineUserModel.GameVersion;
        userItemModel.UserStatus = onlineUserModel.Status;

        // Reinsertion uses the comparison chain below, which orders by status, then game version,
        // then user name.
        OnlineUsers.InsertSorted(userItemModel, UserNameComparison);
    }

    private int UserNameComparison(UserItemModel existedItem, UserItemModel newItem)
    {
        var comparisonResult = GameVersionComparison(existedItem, newItem);
        if (comparisonResult == 0)
        {
            // Ordinal comparison is case-sensitive by character code: "Bob" sorts before "alice"
            // because 'B' (66) is less than 'a' (97).
            return string.Compare(existedItem.UserName, newItem.UserName, StringComparison.Ordinal);
        }

        return comparisonResult;
    }

    private int GameVersionComparison(UserItemModel existedItem, UserItemModel newItem)
    {
        var comparisonResult = UserStatusComparison(existedItem, newItem);
        if (comparisonResult == 0)
        {
            // Compares the enum's underlying values.
            return existedItem.GameVersion.CompareTo(newItem.GameVersion);
        }

        return comparisonResult;
    }

    private int UserStatusComparison(UserItemModel existedItem, UserItemModel newItem)
    {
        // The result depends on both statuses. A new InSearch row against a non-InSearch row gives
        // 1. A new Online row against a non-Online row gives -1. A new InGame row gives -1 against
        // InSearch and 1 against Online. Equal statuses, and any status not listed, give 0.
        switch (newItem.UserStatus)
        {
            case UserStatus.InSearch:
                return existedItem.UserStatus == UserStatus.InSearch ? 0 : 1;
            case UserStatus.InGame:
                switch (existedItem.UserStatus)
                {
                    case UserStatus.InSearch:
                        return -1;
                    case UserStatus.Online:
                        return 1;
                    case UserStatus.InGame:
                        return 0;
                    default:
                        return 0;
                }
            case UserStatus.Online:
                return existedItem.UserStatus == UserStatus.Online ? 0 : -1;
            default:
                return 0;
        }
    }

    public void DeleteChatItems(long userId)
    {
        DeleteChatItems(UniverseChatItems, userId);
        DeleteChatItems(RtaChatItems, userId);
        DeleteChatItems(GeneralChatItems, userId);
        DeleteChatItems(EngChatItems, userId);
    }

    private void DeleteChatItems(ObservableCollection<Models.ChatItemModel> collection, long userId)
    {
        // ToList takes a snapshot first, because removing items while enumerating the live
        // collection would throw InvalidOperationException.
        collection.Where(e => e.UserId == userId).ToList().ForEach(e => collection.Remove(e));
    }

    /// <summary>
    /// Created on first use and then reused for every later search.
    /// </summary>
    private WaitingTabStore waitingTabStore;

    public void ChangeSearchState(bool isSearchInProgress)
    {
        IsSearchInProgress.Value = isSearchInProgress;

        RefreshSearchTab();
    }

    public void RefreshSearchTab()
    {
        if (!IsSearchInProgress.Value)
        {
            SearchTypeChangedCommand.Execute(null);
        }
        else
        {
            // Each refresh during a search restarts the waiting store's timer on the same
            // instance.
            waitingTabStore ??= new WaitingTabStore(this);
            waitingTabStore.RestartTimer();
            CurrentView.Value = waitingTabStore;
        }

        // Finding a game is enabled only when no game is initialized and no search is running. The
        // result is copied to both search stores.
        IsFindGameEnabled.Value = !ConnectionInformation.IsGameInitialized.Value && !IsSearchInProgress.Value;
        KernelHelper.Get<NormalSearchStore>().IsFindGameEnabled.Value = IsFindGameEnabled.Value;
        KernelHelper.Get<RankedSearchStore>().IsFindGameEnabled.Value = IsFindGameEnabled.Value;
    }
}
