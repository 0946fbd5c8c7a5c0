using DraftModels;
using Enums;
using Google.Protobuf;

namespace DraftModels.Tests;

public class DraftModelsTests
{
    [Fact]
    public void DescriptorBuildsWithItsDependencies()
    {
        var descriptor = DraftModelsReflection.Descriptor;

        Assert.Equal(new[] { "google/protobuf/wrappers.proto", "google/protobuf/timestamp.proto", "Enums.proto", "Common.proto", "LobbyEnums.proto", "HeroTypeEnum.proto" },
            descriptor.Dependencies.Select(x => x.Name));
        Assert.Same(EnumsReflection.Descriptor, GameState.Descriptor.FindFieldByName("Status").EnumType.File);
    }

    [Fact]
    public void GameStateRoundTripsThroughBinary()
    {
        var state = new GameState
        {
            GameVersion = GameVersion.Rta,
            Status = GameStatus.StrikeoutVote,
            FirstUser = new UserModel { UserId = 7, UserName = "first", CastleType = CastleType.Horde, StartGold = 1500, IsFirstUser = true },
            SecondUser = new UserModel { UserId = 9, UserName = "second", CastleType = CastleType.Elves },
            PickBanModel = new PickBanModel { FirstUserBans = { CastleType.Liga, CastleType.Mages }, ActiveUserId = 9 },
            StrikeoutModel = new StrikeoutModel
            {
                Pairs =
                {
                    new CastlePair { Number = 1, FirstCastle = CastleType.Humans, SecondCastle = CastleType.Inferno },
                    new CastlePair { Number = 2, FirstCastle = CastleType.Dwarfs, SecondCastle = CastleType.Necropolis, IsBanned = true },
                },
                ActiveUserId = 7,
            },
        };

        var copy = GameState.Parser.ParseFrom(state.ToByteArray());

        Assert.Equal(state, copy);
        Assert.Equal("second", copy.SecondUser.UserName);
        Assert.Equal(1500, copy.FirstUser.StartGold);
        Assert.Null(copy.SecondUser.StartGold);
        Assert.Equal(new[] { CastleType.Liga, CastleType.Mages }, copy.PickBanModel.FirstUserBans);
        Assert.Equal(9, copy.PickBanModel.ActiveUserId);
        Assert.True(copy.StrikeoutModel.Pairs[1].IsBanned);
        Assert.Equal(CastleType.Necropolis, copy.StrikeoutModel.Pairs[1].SecondCastle);
    }

    [Fact]
    public void UserSelectionKeepsItsOneofCase()
    {
        var selection = new UserSelection { BannedPairId = 3 };

        var copy = UserSelection.Parser.ParseFrom(selection.ToByteArray());

        Assert.Equal(UserSelection.MessageOneofCase.BannedPairId, copy.MessageCase);
        Assert.Equal(3, copy.BannedPairId);
        Assert.Equal(CastleType.Undefined, copy.BannedCastle);
    }
}
