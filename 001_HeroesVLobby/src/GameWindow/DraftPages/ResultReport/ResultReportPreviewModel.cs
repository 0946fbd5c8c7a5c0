/*
 * Acts as the step before the result report form and owns one ResultReportViewModel for its whole
 * life. Both commands switch the game window's current view to that form. The never-show-again
 * command first saves the user setting, so later games can skip this preview. Game state updates
 * pass through this class to the inner form.
 */
using HeroesVLobby.Configs;
using HeroesVLobby.IoC;
using HeroesVLobby.Wrappers;

namespace HeroesVLobby.GameWindow.DraftPages.ResultReport;

public class ResultReportPreviewModel : IGameWindowUpdater
{
    public RelayCommand SubmitCommand { get; set; }
    
    public RelayCommand NeverShowAgainCommand { get; set; }

    public readonly ResultReportViewModel ResultReportViewModel = new();

    public ResultReportPreviewModel()
    {
        SubmitCommand = new RelayCommand(e =>
        {
            KernelHelper.Get<GameWindowStore>().CurrentView.Value = ResultReportViewModel;
        });
        NeverShowAgainCommand = new RelayCommand(e =>
        {
            KernelHelper.UpdateUserSettings(userSettings =>
            {
                userSettings.IsResultReportPreviewNeverShowAgain = true;
            });
            KernelHelper.Get<GameWindowStore>().CurrentView.Value = ResultReportViewModel;
        });
    }

    public void Update(DraftModels.GameState gameState)
    {
        // Reset runs first so that hero lists and selections left from an earlier state are
        // cleared before Update reads the new one.
        ResultReportViewModel.Reset();
        ResultReportViewModel.Update(gameState);
    }
}
