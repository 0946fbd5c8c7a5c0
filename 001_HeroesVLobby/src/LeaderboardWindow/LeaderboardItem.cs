/*
 * Turns leaderboard rows received from the lobby service into display items for the leaderboard
 * grid by copying each field and rounding the win rate. For the signed-in user's row, the name
 * comes from the live connection information. A missing avatar falls back to that user's avatar,
 * or to zero for anyone else.
 */
using System;
using HeroesVLobby.IoC;
using HeroesVLobby.Managers;
using HeroesVLobby.Wrappers;
using LobbyServiceContracts;
using CastleType = Enums.CastleType;

namespace HeroesVLobby.LeaderboardWindow;

public class LeaderboardItem
{
    public long Position { get; set; }
    public long UserId { get; set; }
    public string UserName { get; set; }
    public long Rating { get; set; }
    public long GamesCount { get; set; }
    public long AvatarId { get; set; }
    public CastleType CastleType { get; set; }
    public HeroTypeEnum.HeroType HeroType { get; set; }
    public double WinRate { get; set; }
    public RelayCommand OpenProfileCommand { get; set; }
    public Enums.UserType UserType { get; set; }
    
}

public static class LeaderboardItemExtension
{
    /// <summary>
    /// One command instance is shared by every item. It casts its parameter to long, so whatever is
    /// bound as the parameter must be the row's user id boxed as a long.
    /// </summary>
    private static readonly RelayCommand openProfileCommand = new(e => { KernelHelper.LoadProfile(userId: (long)e); });
        
    public static LeaderboardItem ToLeaderboardItem(this LeaderboardUserModel leaderboardUserModel,
        bool currentUser = false)
    {
        return new LeaderboardItem
        {
            Position = leaderboardUserModel.Position,
            UserId = leaderboardUserModel.UserId,
            UserName = currentUser ? ConnectionInformation.UserName.Value : leaderboardUserModel.UserName,
            Rating = leaderboardUserModel.Rating,
            GamesCount = leaderboardUserModel.GamesCount,
            AvatarId = leaderboardUserModel.AvatarId ??
                       (currentUser ? ConnectionInformation.AvatarId.Value.GetValueOrDefault() : 0),
            HeroType = leaderboardUserModel.HeroType,
            CastleType = leaderboardUserModel.CastleType,
            WinRate = Math.Round(leaderboardUserModel.WinRate),
            OpenProfileCommand = openProfileCommand,
            UserType = leaderboardUserModel.UserType
        };
    }
}
