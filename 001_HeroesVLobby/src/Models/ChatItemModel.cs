using System;

namespace HeroesVLobby.Models;

/// <summary>
/// One chat line as the chat list shows it: the author, their id, the text and the time.
/// </summary>
public class ChatItemModel
{
    public long? UserId { get; set; }
    public string UserName { get; set; }
    public string Text { get; set; }

    /// <summary>
    /// Local time of the message; null when the server sent none.
    /// </summary>
    public DateTime? Time { get; set; }
}
