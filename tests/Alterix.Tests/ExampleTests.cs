/*
 * Runs the example Main end to end on three rows, the middle one with an empty GA. It checks the
 * exit code, the ids that reach results.csv and the page count of report.pdf.
 */
using System.IO;
using System.Linq;
using PdfSharp.Pdf.IO;
using Xunit;

namespace Alterix.Tests
{
    public class ExampleTests
    {
        [Fact]
        public void Main_WritesTheScoredRowsAndAReportLeavingOutRowsWithoutGa()
        {
            var input = Path.GetTempFileName();
            // GA is in days: 280 is 40+0 and 252 is 36+0, while A2's empty GA makes it invalid and
            // it is left out.
            File.WriteAllText(input, "Id,GA,Sex,Weight,Length,HeadCircumference\nA1,280,Male,3.38,50.1,34.6\nA2,,Male,3.1,49,34\nA3,252,Female,2.45,46,32.9\n");
            var output = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

            Assert.Equal(0, Alterix.Example.Program.Main(new[] { input, output }));

            var lines = File.ReadAllLines(Path.Combine(output, "results.csv"));
            Assert.Equal(new[] { "A1", "A3" }, lines.Skip(1).Select(l => l.Split(',')[0]));
            // Three pages match the three newborn graph types that Main passes for a run without
            // the fetal flag.
            Assert.Equal(3, PdfReader.Open(Path.Combine(output, "report.pdf"), PdfDocumentOpenMode.Import).PageCount);
        }
    }
}
