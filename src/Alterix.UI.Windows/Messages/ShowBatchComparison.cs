namespace Alterix.UI.Windows.Messages
{
    /// <summary>
    /// Asks for the batch comparison view.
    /// </summary>
    public class ShowBatchComparison
    {
    }
}
