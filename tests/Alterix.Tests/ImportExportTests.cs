/*
 * Pins how import parses files: either delimiter, header case, GA split into week and day, invalid
 * rows and generated ids. It also pins the column order and number formatting of the newborn and
 * fetal CSV layouts. ExportToFile is checked byte for byte against ExportToCsv.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Alterix.Common.PCL;
using Alterix.Common.PCL.Models;
using Alterix.Common.PCL.Services;
using Xunit;

namespace Alterix.Tests
{
    public class ImportExportTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so no service state carries between
        /// tests.
        /// </summary>
        private readonly DataImportExportService _service = new DataImportExportService();

        /// <summary>
        /// The temp files are never deleted.
        /// </summary>
        private static string WriteTempFile(string text)
        {
            var path = Path.GetTempFileName();
            File.WriteAllText(path, text);
            return path;
        }

        [Theory]
        [InlineData("Id,GA,Sex,Weight,Length\nA1,200,Male,1.25,38.5\n")]
        [InlineData("id;ga;SEX;weight;length\nA1;200;Male;1.25;38.5\n")]
        public async Task ImportFromFile_ReadsCommaAndSemicolonFilesWithHeadersInAnyCase(string text)
        {
            // 200 days splits as 28·7 + 4, which gives the week 28 and day 4 asserted below.
            var rows = await _service.ImportFromFile(WriteTempFile(text));

            var row = Assert.Single(rows);
            Assert.True(row.IsValid);
            Assert.Equal("A1", row.Id);
            Assert.Equal(Gender.Male, row.Gender);
            Assert.Equal(200, row.GestationalAge);
            Assert.Equal(28, row.GestationalWeek);
            Assert.Equal(4, row.GestationalDay);
            Assert.Equal(1.25, row.Weight);
            Assert.Equal(38.5, row.Length);
            // A column missing from the header leaves that measure null rather than 0.
            Assert.Null(row.HeadCircumference);
        }

        [Fact]
        public void ImportFromStream_MarksRowsWithoutGaInvalidAndNumbersRowsWithoutId()
        {
            var text = "GA,Sex,Weight\n280,Female,3.1\n,Female,3.2\n";
            var rows = _service.ImportFromStream(new MemoryStream(Encoding.UTF8.GetBytes(text)));

            // With no Id column, ids are the 1-based data row positions as strings.
            Assert.Equal(new[] { "1", "2" }, rows.Select(r => r.Id));
            Assert.True(rows[0].IsValid);
            Assert.False(rows[1].IsValid);
            // An empty GA becomes 0 and marks the row invalid instead of failing the import.
            Assert.Equal(0, rows[1].GestationalAge);
        }

        /// <summary>
        /// The values are chosen to show rounding: z scores to four decimals and centiles to two.
        /// </summary>
        private static BatchResultRow Row()
        {
            return new BatchResultRow
            {
                Id = "7", Age = 280, Sex = "Male", Weight = 3.4, WeightZScore = 0.123456, WeightCentile = 54.9137,
                HeadCircumference = 175, HeadCircumferenceZScore = -1.5, HeadCircumferenceCentile = 6.68072
            };
        }

        [Fact]
        public void ExportToCsv_WritesTheNewbornLayout()
        {
            // Trimming each line keeps the comparison independent of \r\n or \n endings.
            var lines = _service.ExportToCsv(new List<BatchResultRow> { Row() }).Trim().Split('\n').Select(l => l.Trim()).ToArray();

            Assert.Equal("Id,Age,Sex,Length,LengthZScore,LengthCentile,Weight,WeightZScore,WeightCentile,HeadCircumference,HeadCircumferenceZScore,HeadCircumferenceCentile", lines[0]);
            // 0.123456 → 0.1235, 54.9137 → 54.91, −1.5 → −1.5000 and 6.68072 → 6.68; the missing
            // length leaves three empty fields and measures print as given.
            Assert.Equal("7,280,Male,,,,3.4,0.1235,54.91,175,-1.5000,6.68", lines[1]);
        }

        [Fact]
        public void ExportToCsv_WritesTheFetalLayout()
        {
            var lines = _service.ExportToCsv(new List<BatchResultRow> { Row() }, ApplicationType.Fetal).Trim().Split('\n').Select(l => l.Trim()).ToArray();

            Assert.Equal("Id,Age,HeadCircumference,HeadCircumferenceZScore,HeadCircumferenceCentile,BiparietalDiameter,BiparietalDiameterZScore,BiparietalDiameterCentile,OccipitofrontalDiameter,OccipitofrontalDiameterZScore,OccipitofrontalDiameterCentile,AbdominalCircumference,AbdominalCircumferenceZScore,AbdominalCircumferenceCentile,FemurLength,FemurLengthZScore,FemurLengthCentile", lines[0]);
            // The fetal layout has no Sex or weight columns, so Weight is dropped; the four unset
            // fetal measures leave twelve empty fields.
            Assert.Equal("7,280,175,-1.5000,6.68,,,,,,,,,,,,", lines[1]);
        }

        [Fact]
        public async Task ExportToFile_WritesWhatExportToCsvReturns()
        {
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            var rows = new List<BatchResultRow> { Row() };

            await _service.ExportToFile(folder, "results.csv", rows);

            // The whole text is compared, including line endings.
            Assert.Equal(_service.ExportToCsv(rows), File.ReadAllText(Path.Combine(folder, "results.csv")));
        }
    }
}
