/*
 * Loads growth reference tables stored as embedded CSV resources in this assembly into lists of
 * StandardMeasure and ZScore records, plus a dictionary of StandardParameter keyed by Key. One
 * CsvConfiguration is built in the static constructor and shared by every read, and it carries the
 * class maps for all three record types. Each public getter passes a fixed resource name to
 * ReadData, which opens that resource, parses every row and returns a new list, so nothing is
 * cached between calls.
 */
using CsvHelper;
using CsvHelper.Configuration;
using Alterix.Common.PCL.Models;
using Alterix.Common.PCL.Models.Mappers;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Alterix.Common.PCL.Readers
{
    public class Repository : IRepository
    {
        /// <summary>
        /// Shared by all reads and written only in the static constructor, which runs before any
        /// getter.
        /// </summary>
        private static readonly CsvConfiguration CsvConfiguration;

        static Repository()
        {
            // Headers match regardless of case and blank lines are skipped; invariant culture
            // makes a value such as 1.25 parse the same under any machine locale.
            CsvConfiguration = new CsvConfiguration
            {
                IsHeaderCaseSensitive = false,
                IgnoreBlankLines = true,
                Delimiter = ",",
                CultureInfo = System.Globalization.CultureInfo.InvariantCulture
            };

            // Each mapper sets how CSV columns bind to its record type, and ReadData relies on
            // these maps for all three types.
            CsvConfiguration.RegisterClassMap<StandardMeasureMapper>();
            CsvConfiguration.RegisterClassMap<ZScoreMapper>();
            CsvConfiguration.RegisterClassMap<StandardParameterMapper>();
        }

        private static List<T> ReadData<T>(string resource)
        {
            // GetManifestResourceStream returns null for an unknown name, so a misspelt resource
            // name shows up as an exception from the StreamReader constructor.
            using (var stream = typeof(Repository).GetTypeInfo().Assembly.GetManifestResourceStream(resource))
            using (var streamReader = new StreamReader(stream))
            using (var csvReader = new CsvReader(streamReader, CsvConfiguration))
            {
                // GetRecords yields rows lazily, so ToList reads every row while the readers are
                // still open, before the using blocks dispose them.
                return csvReader.GetRecords<T>().ToList();
            }
        }

        public List<StandardMeasure> GetBirthWeightStandardsBoys()
        {
            return ReadData<StandardMeasure>("Alterix.Common.PCL.Data.BirthweightStandardsBoys.csv");
        }

        public List<ZScore> GetBirthWeightZScoresBoys()
        {
            return ReadData<ZScore>("Alterix.Common.PCL.Data.BirthweightZScoresBoys.csv");
        }

        public List<StandardMeasure> GetBirthWeightStandardsGirls()
        {
            return ReadData<StandardMeasure>("Alterix.Common.PCL.Data.BirthweightStandardsGirls.csv");
        }

        public List<ZScore> GetBirthWeightZScoresGirls()
        {
            return ReadData<ZScore>("Alterix.Common.PCL.Data.BirthweightZScoresGirls.csv");
        }

        public List<StandardMeasure> GetHeadCircumferenceStandardsBoys()
        {
            return ReadData<StandardMeasure>("Alterix.Common.PCL.Data.HeadCircumferenceStandardsBoys.csv");
        }

        public List<ZScore> GetHeadCircumferenceZScoresBoys()
        {
            return ReadData<ZScore>("Alterix.Common.PCL.Data.HeadCircumferenceZScoresBoys.csv");
        }

        public List<StandardMeasure> GetHeadCircumferenceStandardsGirls()
        {
            return ReadData<StandardMeasure>("Alterix.Common.PCL.Data.HeadCircumferenceStandardsGirls.csv");
        }

        public List<ZScore> GetHeadCircumferenceZScoresGirls()
        {
            return ReadData<ZScore>("Alterix.Common.PCL.Data.HeadCircumferenceZScoresGirls.csv");
        }

        public List<StandardMeasure> GetLengthStandardsBoys()
        {
            return ReadData<StandardMeasure>("Alterix.Common.PCL.Data.LengthStandardsBoys.csv");
        }

        public List<ZScore> GetLengthZScoresBoys()
        {
            return ReadData<ZScore>("Alterix.Common.PCL.Data.LengthZScoresBoys.csv");
        }

        public List<StandardMeasure> GetLengthStandardsGirls()
        {
            return ReadData<StandardMeasure>("Alterix.Common.PCL.Data.LengthStandardsGirls.csv");
        }

        public List<ZScore> GetLengthZScoresGirls()
        {
            return ReadData<ZScore>("Alterix.Common.PCL.Data.LengthZScoresGirls.csv");
        }

        public Dictionary<string, StandardParameter> GetMeasures()
        {
            // ToDictionary throws if two rows share the same Key, and each call builds a fresh
            // dictionary.
            return ReadData<StandardParameter>("Alterix.Common.PCL.Data.standards_parameters.csv").ToDictionary(x => x.Key, x => x);
        }
    }
}
