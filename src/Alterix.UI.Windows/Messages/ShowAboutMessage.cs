namespace Alterix.UI.Windows.Messages
{
    /// <summary>
    /// Asks for the About view.
    /// </summary>
    public class ShowAboutMessage
    {
    }
}
