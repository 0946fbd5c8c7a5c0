using DraftModels;
using HeroesVLobby.Models;
using LobbyServiceContracts;

namespace HeroesVLobby.Extensions;

public static class ChatItemExtensions
{
    public static ChatItemModel ToChatItemModel(this LobbyChatItem lobbyChatItem)
    {
        return new ChatItemModel
        {
            UserId = lobbyChatItem.UserId,
            UserName = lobbyChatItem.Name,
            Text = lobbyChatItem.Text,
            Time = lobbyChatItem.DateTime?.ToDateTime().ToLocalTime()
        };
    }

    public static ChatItemModel ToChatItemModel(this GameChatItem gameChatItem)
    {
        return new ChatItemModel
        {
            UserId = gameChatItem.UserId,
            UserName = gameChatItem.Name,
            Text = gameChatItem.Text,
            Time = gameChatItem.DateTime?.ToDateTime().ToLocalTime()
        };
    }
}
