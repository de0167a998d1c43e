namespace PeltaRo.Models
{
    /// <summary>
    /// One line of the hub chat: a user's message, or a message of the chat itself.
    /// </summary>
    public class MessageModel
    {
        public string User { get; set; }
        public string Message { get; set; }
        public bool IsOwnMessage { get; set; }
        public bool IsSystemMessage { get; set; }
    }
}
