/*
 * Holds the five castle pairs of a strike-out step and the user's choice among them. Update copies
 * the pairs from the game state's StrikeoutModel, which must have at least five, along with both
 * user names. It enables input only when this client is the active user. The view sets the IsXPair
 * flags. GetBanId reads them to find the chosen pair's Number, and ResetSelection clears them all.
 */
using System.Windows.Controls;
using DraftModels;
using HeroesVLobby.Enums;
using HeroesVLobby.Extensions;
using HeroesVLobby.Managers;
using HeroesVLobby.Wrappers;

namespace HeroesVLobby.GameWindow.DraftPages.StrikingOut;

public class StrikingOutModel : IGameWindowUpdater
{
    public Prop<CastlePair> FirstPair { get; set; }

    public Prop<CastlePair> SecondPair { get; set; }
    
    public Prop<CastlePair> ThirdPair { get; set; }
    
    public Prop<CastlePair> FourthPair { get; set; }
    
    public Prop<CastlePair> FifthPair { get; set; }

    public Prop<string> FirstUserName { get; set; }

    public Prop<string> SecondUserName { get; set; }
    
    public Prop<bool> IsFirstPair { get; set; }
    
    public Prop<bool> IsSecondPair { get; set; }
    
    public Prop<bool> IsThirdPair { get; set; }
    
    public Prop<bool> IsFourthPair { get; set; }
    
    public Prop<bool> IsFifthPair { get; set; }

    /// <summary>
    /// True only when the strike-out's ActiveUserId equals this client's connection Id.
    /// </summary>
    public Prop<bool> IsEnabled { get; set; }

    public RelayCommand AcceptCommand { get; set; }

    public StrikingOutModel()
    {
        FirstPair = new Prop<CastlePair>();
        SecondPair = new Prop<CastlePair>();
        ThirdPair = new Prop<CastlePair>();
        FourthPair = new Prop<CastlePair>();
        FifthPair = new Prop<CastlePair>();
        FirstUserName = new Prop<string>();
        SecondUserName = new Prop<string>();
        IsEnabled = new Prop<bool>();
        IsFirstPair = new Prop<bool>();
        IsSecondPair = new Prop<bool>();
        IsThirdPair = new Prop<bool>();
        IsFourthPair = new Prop<bool>();
        IsFifthPair = new Prop<bool>();
    }

    public void Update(GameState gameState)
    {
        var strikingOut = gameState.StrikeoutModel;
        FirstPair.Value = strikingOut.Pairs[0];
        SecondPair.Value = strikingOut.Pairs[1];
        ThirdPair.Value = strikingOut.Pairs[2];
        FourthPair.Value = strikingOut.Pairs[3];
        FifthPair.Value = strikingOut.Pairs[4];
        FirstUserName.Value = gameState.FirstUser.UserName;
        SecondUserName.Value = gameState.SecondUser.UserName;
        IsEnabled.Value = strikingOut.ActiveUserId == ConnectionInformation.Id;
    }

    /// <summary>
    /// Checks the flags in order from first to fifth and returns the Number of the first checked
    /// pair. It returns null when none is checked. If the first and third are both set, the first
    /// pair's Number wins.
    /// </summary>
    public long? GetBanId()
    {
        if (IsFirstPair.Value)
        {
            return FirstPair.Value.Number;
        }

        if (IsSecondPair.Value)
        {
            return SecondPair.Value.Number;
        }

        if (IsThirdPair.Value)
        {
            return ThirdPair.Value.Number;
        }
        
        if (IsFourthPair.Value)
        {
            return FourthPair.Value.Number;
        }
        
        if (IsFifthPair.Value)
        {
            return FifthPair.Value.Number;
        }

        return null;
    }

    /// <summary>
    /// Clears every pair flag, so a later GetBanId returns null until the user checks a pair again.
    /// </summary>
    public void ResetSelection()
    {
        IsFirstPair.Value = false;
        IsSecondPair.Value = false;
        IsThirdPair.Value = false;
        IsFourthPair.Value = false;
        IsFifthPair.Value = false;
    }
}
