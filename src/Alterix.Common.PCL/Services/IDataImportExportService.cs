/*
 * Moves data between files, streams and rows: imports produce DataRow lists, and exports take
 * sequences of BatchResultRow.
 */
using Alterix.Common.PCL.Models;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Alterix.Common.PCL.Services
{
    public interface IDataImportExportService
    {
        Task<List<DataRow>> ImportFromFile(string path);
        Task ExportToFile(string path, string filename, IEnumerable<BatchResultRow> data, ApplicationType? type = null);

        /// <summary>
        /// Returns the CSV as a string rather than writing it, and the type may be left null.
        /// </summary>
        string ExportToCsv(IEnumerable<BatchResultRow> data, ApplicationType? type = null);

        List<DataRow> ImportFromStream(Stream stream);
    }
}
