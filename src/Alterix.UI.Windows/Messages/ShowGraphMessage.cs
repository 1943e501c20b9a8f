using System.Collections.Generic;
using Alterix.Common.PCL;
using Alterix.Common.PCL.Models;

namespace Alterix.UI.Windows.Messages
{
    /// <summary>
    /// Asks for the graph of one measure of the scored rows.
    /// </summary>
    public class ShowGraphMessage
    {
        public ShowGraphMessage(Gender gender, GraphType graphType, List<BatchResultRow> results)
        {
            Gender = gender;
            GraphType = graphType;
            Results = results;
        }

        public Gender Gender { get; }
        public GraphType GraphType { get; }
        public List<BatchResultRow> Results { get; }
    }
}
