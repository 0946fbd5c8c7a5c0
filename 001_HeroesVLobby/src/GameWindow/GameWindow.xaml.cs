/*
 * Code-behind for a WPF user control whose click handlers act on the current game: leaving it,
 * filing a complaint, or launching the game and separate map tools through FilesHelper. Handlers
 * hold no fields; they fetch GameWindowStore, GrpcConnectionManager and other shared objects
 * through KernelHelper.Get on each click, so they act on whatever state those objects hold at that
 * moment.
 */
using DraftModels;
using HeroesVLobby.Dialog;
using HeroesVLobby.Dialog.Enums;
using HeroesVLobby.Helpers;
using HeroesVLobby.IoC;
using HeroesVLobby.Managers;
using HeroesVLobby.Sidebar;
using HeroesVLobby.Sidebar.SideBarElements;
using HOMM5.Localization;
using LobbyServiceContracts;
using Common;
using HeroesVLobby.LobbyWindow;
using System.Windows;
using System.Windows.Controls;

namespace HeroesVLobby.GameWindow
{
    public partial class GameWindow : UserControl
    {
        public GameWindow() => InitializeComponent();

        private void LeaveLobbyButton(object sender, RoutedEventArgs e)
        {
            var gameWindowStore = KernelHelper.Get<GameWindowStore>();

            // A confirmation is asked only when the game status is neither Launched nor
            // SavingLauched; in those two states the handler leaves at once with no dialog.
            if (gameWindowStore.CurrentGameStatus.Value is not(global::Enums.GameStatus.Launched or global::Enums.GameStatus.SavingLauched))
            {
                var result = NativeDialogResult.Accept;
                var caption = AppLocalization.ClientQueryString("CLIENT/GAME_WINDOW/DIALOG/CONFIRM");
                var message = AppLocalization.ClientQueryString("CLIENT/GAME_WINDOW/DIALOG/LEAVE_CHECK");
                // Ranked searches append the penalty text to the message and show a warning
                // dialog; every other search type gets an info dialog with the same Accept and
                // Reject buttons.
                if (gameWindowStore.SearchType.Value is Enums.SearchType.Ranked)
                {
                    message += AppLocalization.ClientQueryString("CLIENT/GAME_WINDOW/DIALOG/LEAVE_PENALTY");
                    result = DialogManager.Warn(caption, message, NativeDialogButtons.Accept | NativeDialogButtons.Reject);
                }
                else
                {
                    result = DialogManager.Info(caption, message, NativeDialogButtons.Accept | NativeDialogButtons.Reject);
                }
                // Any result other than Accept cancels the leave, so nothing is sent and no local
                // state changes.
                if (result != NativeDialogResult.Accept)
                    return;
            }

            var connectionManager = KernelHelper.Get<GrpcConnectionManager>();
            // The LeaveGame request is written first; only then are chat, the game-initialized
            // flag, the search state and the VPN connection reset, and the view switched to the
            // lobby tab.
            connectionManager.WriteMessage(new RequestMessage { UserSelection = new UserSelection { LeaveGame = new Empty() } });
            KernelHelper.Get<GameWindowStore>().ChatItems.Clear();
            ConnectionInformation.IsGameInitialized.Value = false; // set flag IsGameInitialized
            KernelHelper.Get<LobbyWindowStore>().ChangeSearchState(false);
            KernelHelper.Get<IVpnManager>().CloseVpnConnection(false);
            SideBarManager.Navigate(KernelHelper.Get<LobbyTab>());
        }

        private void ComplaintClick(object sender, RoutedEventArgs e)
        {
            var result = DialogManager.Info(AppLocalization.ClientQueryString("CLIENT/GAME_WINDOW/DIALOG/CONFIRM"),
                AppLocalization.ClientQueryString("CLIENT/GAME_WINDOW/DIALOG/COMPLAINT"), NativeDialogButtons.Accept | NativeDialogButtons.Reject);
            if (result != NativeDialogResult.Accept)
                return;
            var connectionManager = KernelHelper.Get<GrpcConnectionManager>();
            // The complaint request carries only an empty marker, with no text attached.
            connectionManager.WriteMessage(new RequestMessage { UserSelection = new UserSelection { Complaint = new Empty() } });
        }

        private void StartGame_OnClick(object sender, RoutedEventArgs e)
        {
            // GetValueOrDefault means an unset GameVersion passes the default value of its type to
            // StartGame instead of throwing.
            FilesHelper.StartGame(KernelHelper.Get<GameWindowStore>().GameVersion.Value.GetValueOrDefault());
        }

        private void StartAshaClient_OnClick(object sender, RoutedEventArgs e)
        {
            FilesHelper.StartAsha();
        }

        private void StartFivePointFiveGeneratorClient_OnClick(object sender, RoutedEventArgs e)
        {
            FilesHelper.StartFivePointFiveMapsGenerator();
        }

        private void StartIRMG_OnClick(object sender, RoutedEventArgs e)
        {
            FilesHelper.StartTeMapsGenerator();
        }
    }
}
