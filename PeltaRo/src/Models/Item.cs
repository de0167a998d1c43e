namespace PeltaRo.Models
{
    /// <summary>
    /// An entry of the in-memory store; Id is its key.
    /// </summary>
    public class Item
    {
        public string Id { get; set; }
        public string Text { get; set; }
        public string Description { get; set; }
    }
}
