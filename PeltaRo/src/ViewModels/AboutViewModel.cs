namespace PeltaRo.ViewModels
{
    /// <summary>
    /// Binding context of the main page: its title.
    /// </summary>
    public class AboutViewModel
    {
        public string Title { get; } = "Principal";
    }
}
