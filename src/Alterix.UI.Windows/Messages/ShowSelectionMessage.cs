namespace Alterix.UI.Windows.Messages
{
    /// <summary>
    /// Selects one of the compared rows.
    /// </summary>
    public class ShowSelectionMessage
    {
        /// <summary>
        /// Position of the row in the data of the last UpdateResultMessage.
        /// </summary>
        public int Index { get; set; }
    }
}
