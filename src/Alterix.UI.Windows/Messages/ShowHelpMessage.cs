namespace Alterix.UI.Windows.Messages
{
    /// <summary>
    /// Asks for the help view.
    /// </summary>
    public class ShowHelpMessage
    {
    }
}
