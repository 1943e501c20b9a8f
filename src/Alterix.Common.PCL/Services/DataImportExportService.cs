/*
 * Reads measurement rows from CSV files or streams and writes computed result rows back out as
 * CSV. Imports try one delimiter and retry with the other when reading fails. A wrong delimiter is
 * detected by a header with fewer than two columns. One CsvConfiguration object is shared by all
 * calls: import sets its delimiter, and export registers a class map and resets the delimiter to a
 * comma. Because of this, calls on one instance depend on each other's effects and should not
 * overlap.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using CsvHelper;
using CsvHelper.Configuration;
using Alterix.Common.PCL.Models;
using Alterix.Common.PCL.Models.Mappers;
using PCLStorage;
using FileAccess = PCLStorage.FileAccess;
using IFolder = PCLStorage.IFolder;
using IFile = PCLStorage.IFile;

namespace Alterix.Common.PCL.Services
{
    /// <summary>
    /// Defines a set of methods that are responsible for reading and writing data into files
    /// </summary>
    public class DataImportExportService : IDataImportExportService
    {
        /// <summary>
        /// Shared across import and export; its Delimiter and registered class maps change during
        /// calls.
        /// </summary>
        private readonly CsvConfiguration _csvConfiguration;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataImportExportService"/> class.
        /// </summary>
        public DataImportExportService()
        {
            // Header names are lowercased for matching, so a column titled "weight" or "WEIGHT" is
            // found the same way.
            _csvConfiguration = new CsvConfiguration(CultureInfo.InvariantCulture)
            {
                PrepareHeaderForMatch = (header, index) => header.ToLower(),
                Delimiter = ","
            };

            // This map is registered at construction for reading DataRow records; ExportToCsv adds
            // result-row maps to the same configuration later.
            _csvConfiguration.RegisterClassMap<DataRowMapper>();
        }

        /// <summary>Reads imported <see cref="DataRow"/>s from a given file</summary>
        /// <param name="path">File path</param>
        /// <returns>Imported data</returns>
        public async Task<List<DataRow>> ImportFromFile(string path)
        {
            // Any failure on the comma pass, including a missing file, triggers a second full
            // attempt with a semicolon. If that attempt also fails, its exception reaches the
            // caller.
            try
            {
                return await ImportFromFile(path, ",");
            }
            catch
            {
                return await ImportFromFile(path, ";");
            }
        }

        /// <summary>Reads imported <see cref="DataRow"/>s from a given stream</summary>
        /// <param name="stream">Stream of data</param>
        /// <returns>Imported data</returns>
        public List<DataRow> ImportFromStream(Stream stream)
        {
            // The copy is taken before the first attempt because that attempt's StreamReader
            // disposes the caller's stream. The retry therefore has to read from this in-memory
            // copy.
            MemoryStream copiedStream = new MemoryStream();
            stream.CopyTo(copiedStream);

            try
            {
                // The stream overload tries a semicolon first, while the file overload tries a
                // comma first.
                return ImportFromStream(stream, ";");
            }
            catch (System.Exception)
            {
                return ImportFromStream(copiedStream, ",");
            }
        }

        private List<DataRow> ImportFromStream(Stream stream, string delimiter)
        {
            var result = new List<DataRow>();
            // Rewinds to the start, which is needed because CopyTo in the public overload leaves
            // the caller's stream positioned at its end.
            stream.Seek(0, SeekOrigin.Begin);

            using (var streamReader = new StreamReader(stream))
            {
                // This mutates the shared configuration, so the delimiter persists into later
                // reads; ExportToCsv sets the comma back.
                _csvConfiguration.Delimiter = delimiter;
                using (var reader = new CsvReader(streamReader, _csvConfiguration))
                {
                    var count = 0;
                    string defaultGender = string.Empty;
                    // The first Read loads the header line and ReadHeader stores it, so the loop
                    // below starts at the first data line.
                    reader.Read();
                    reader.ReadHeader();
                    while (reader.Read())
                    {
                        // With the wrong delimiter the whole header line is read as one field, so
                        // the header has length 1 and this throw starts the retry. The check only
                        // runs once a data line exists, so a file with a header and no data
                        // returns an empty list under either delimiter.
                        if (reader.Context.HeaderRecord.Length < 2)
                        {
                            throw new InvalidDataException();
                        }

                        count++;

                        // Rows start as valid and are still added even when GA is missing or
                        // unparsable; only IsValid records that failure.
                        var dataRow = new DataRow {IsValid = true};

                        int gestationalAge;
                        if (reader.TryGetField("GA", out gestationalAge))
                        {
                            dataRow.GestationalAge = gestationalAge;
                            // Gestational age is in days and is split into whole weeks and
                            // remaining days, so 255 gives week 36 (floor of 36.43) and day 3.
                            dataRow.GestationalWeek = System.Convert.ToInt32(System.Math.Floor(dataRow.GestationalAge/7d));
                            dataRow.GestationalDay = dataRow.GestationalAge%7;
                        }
                        else
                        {
                            dataRow.IsValid = false;
                        }

                        string sex;
                        // defaultGender is never reassigned in the loop, so every row without a
                        // Sex column gets the same fallback.
                        dataRow.Sex = reader.TryGetField("Sex", out sex) ? sex : defaultGender;

                        string id;
                        // Without an Id column, rows are numbered from 1 in file order, counting
                        // only data lines.
                        dataRow.Id = reader.TryGetField("Id", out id) ? id : count.ToString();

                        double? weight;
                        // A missing or unparsable measurement leaves the property at its default,
                        // so later scoring sees it as absent and skips it.
                        if (reader.TryGetField("Weight", out weight))
                        {
                            dataRow.Weight = weight;
                        }

                        double? length;
                        if (reader.TryGetField("Length", out length))
                        {
                            dataRow.Length = length;
                        }

                        double? hc;
                        if (reader.TryGetField("HeadCircumference", out hc))
                        {
                            dataRow.HeadCircumference = hc;
                        }

                        double? bd;
                        if (reader.TryGetField("BiparietalDiameter", out bd))
                        {
                            dataRow.BiparietalDiameter = bd;
                        }

                        double? od;
                        if (reader.TryGetField("OccipitofrontalDiameter", out od))
                        {
                            dataRow.OccipitofrontalDiameter = od;
                        }

                        double? ac;
                        if (reader.TryGetField("AbdominalCircumference", out ac))
                        {
                            dataRow.AbdominalCircumference = ac;
                        }

                        double? fl;
                        if (reader.TryGetField("FemurLength", out fl))
                        {
                            dataRow.FemurLength = fl;
                        }

                        result.Add(dataRow);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The file stream is opened read-only and disposed here after the rows are read into a
        /// list, so the caller receives fully loaded data.
        /// </summary>
        private async Task<List<DataRow>> ImportFromFile(string path, string delimiter)
        {
            var file = await FileSystem.Current.GetFileFromPathAsync(path);
            using (var stream = await file.OpenAsync(FileAccess.Read))
            {
                return ImportFromStream(stream, delimiter);
            }
        }

        /// <summary>Writes exported data to a file</summary>
        /// <param name="path">File path</param>
        /// <param name="filename">File name</param>
        /// <param name="data">Exported data</param>
        /// <param name="type">The type of application that is being computed</param>
        /// <returns>Asynchronous operation</returns>
        public async Task ExportToFile(string path, string filename, IEnumerable<BatchResultRow> data, ApplicationType? type = null)
        {
            IFolder folder = await FileSystem.Current.GetFolderFromPathAsync(path);
            // An existing file with the same name is overwritten, not appended to.
            IFile file = await folder.CreateFileAsync(filename, CreationCollisionOption.ReplaceExisting);
            await file.WriteAllTextAsync(ExportToCsv(data, type));
        }

        /// <summary>Builds a CSV representation of the computed data</summary>
        /// <param name="data">The rows to export</param>
        /// <param name="type">The type of application that is being computed</param>
        /// <returns>String that represents the list of rows in CSV format</returns>
        public string ExportToCsv(IEnumerable<BatchResultRow> data, ApplicationType? type = null)
        {
            StringBuilder builder = new StringBuilder();

            // Fetal results use their own column map; any other type, including null, uses the
            // general result map.
            if (type == ApplicationType.Fetal)
            {
                _csvConfiguration.RegisterClassMap<FetalBatchResultRowMapper>();
            }
            else
            {
                _csvConfiguration.RegisterClassMap<BatchResultRowMapper>();
            }

            // This resets the comma in case an earlier import left a semicolon on the shared
            // configuration.
            _csvConfiguration.Delimiter = ",";
            using (var stringWriter = new StringWriter(builder))
            {
                using (var csv = new CsvWriter(stringWriter, _csvConfiguration))
                {
                    csv.WriteRecords(data);
                }
            }

            // The whole CSV text is built in memory, which is why ExportToFile can write it in a
            // single call.
            return builder.ToString();
        }
    }
}
