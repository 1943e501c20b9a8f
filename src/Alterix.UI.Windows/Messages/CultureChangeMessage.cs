namespace Alterix.UI.Windows.Messages
{
    /// <summary>
    /// The UI culture has changed.
    /// </summary>
    public class CultureChangeMessage
    {
    }
}
