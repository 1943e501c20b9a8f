using System.Collections.Generic;
using Alterix.Common.PCL;
using Alterix.Common.PCL.Models;

namespace Alterix.UI.Windows.Messages
{
    /// <summary>
    /// New rows to score and compare.
    /// </summary>
    public class UpdateResultMessage
    {
        public Gender Gender { get; set; }
        public List<DataRow> Values { get; set; }
    }
}
