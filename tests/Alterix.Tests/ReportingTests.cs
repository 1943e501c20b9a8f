/*
 * Exercises the PDF export and the chart model builder. For export it checks the page count and
 * orientation of what RawExport writes, reading the bytes back with PdfSharp in import mode. For
 * ModelBuilder.Build it checks how many reference curves are drawn, their point counts, the
 * measured-point series and a fixed axis range.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Alterix.Common.PCL;
using Alterix.Common.PCL.Models;
using Alterix.Common.PCL.Readers;
using Alterix.UI.Reporting.Services;
using OxyPlot.Axes;
using OxyPlot.Series;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;

namespace Alterix.Tests
{
    public class ReportingTests
    {
        /// <summary>
        /// This is a 40-week newborn with all three measures and their scores filled in.
        /// </summary>
        private static readonly BatchResultRow Newborn = new BatchResultRow
        {
            Id = "1", Sex = "Male", Age = 280, Week = 40, Weight = 3.4, WeightZScore = 0.05, WeightCentile = 52,
            Length = 50, LengthZScore = 0.1, LengthCentile = 54, HeadCircumference = 35, HeadCircumferenceZScore = 0.2, HeadCircumferenceCentile = 58
        };

        private static PdfDocument Read(MemoryStream stream)
        {
            // Copying into a fresh stream starts reading at position 0, wherever RawExport left
            // the original.
            return PdfReader.Open(new MemoryStream(stream.ToArray()), PdfDocumentOpenMode.Import);
        }

        [Fact]
        public void RawExport_WritesOnePagePerGraphTypeForOneRow()
        {
            var types = new List<GraphType> { GraphType.BirthWeight, GraphType.Length, GraphType.HeadCircumference };
            var stream = new MemoryStream();

            // This calls the single-row overload with the parameterless service.
            new ReportingService().RawExport(stream, "Report", Gender.Male, Newborn, types, new NewBornRepository());

            var document = Read(stream);
            Assert.Equal(3, document.PageCount);
            // Every page is landscape.
            Assert.All(document.Pages.Cast<PdfPage>(), page => Assert.True(page.Width > page.Height));
        }

        [Fact]
        public void RawExport_WritesOnePagePerGraphTypeForSeveralFetalRows()
        {
            var rows = new List<BatchResultRow>
            {
                new BatchResultRow { Id = "1", Age = 140, HeadCircumference = 172.5, FemurLength = 32 },
                new BatchResultRow { Id = "2", Age = 161, HeadCircumference = 195, FemurLength = 38 }
            };
            var stream = new MemoryStream();
            // The overload with flags only returns the fetal repository as Item2.
            var repository = new RepositoryProvider().GetRepository(ApplicationType.Fetal).Item2;

            // Two rows still give one page per graph type, so both rows share each chart.
            new ReportingService(ApplicationType.TwentyScan).RawExport(stream, "Scan", Gender.NotSet, rows, new List<GraphType> { GraphType.HeadCircumference, GraphType.FemurLength }, repository);

            Assert.Equal(2, Read(stream).PageCount);
        }

        [Fact]
        public void RawExport_GoesOnToANewPageWhenTheRowsReachTheCharts()
        {
            // Twelve rows aged 266 to 277 days with one graph type give two pages, which shows the
            // row listing carrying over to a new page.
            var rows = Enumerable.Range(0, 12).Select(i => new BatchResultRow { Id = i.ToString(), Sex = "Male", Age = 266 + i, Weight = 3 }).ToList();
            var stream = new MemoryStream();

            new ReportingService().RawExport(stream, "Report", Gender.Male, rows, new List<GraphType> { GraphType.BirthWeight }, new NewBornRepository());

            Assert.Equal(2, Read(stream).PageCount);
        }

        /// <summary>
        /// The curve count depends on the application type and on z-score or centile mode: Newborn
        /// draws 7 z-score curves or 5 centile curves, and iFCMApp draws 7 centile curves.
        /// </summary>
        [Theory]
        [InlineData(ApplicationType.Newborn, true, 7)]
        [InlineData(ApplicationType.Newborn, false, 5)]
        [InlineData(ApplicationType.iFCMApp, false, 7)]
        public void Build_DrawsTheReferenceCurvesAndTheMeasuredPoints(ApplicationType type, bool isZScore, int curves)
        {
            // The second row has no id or sex but is still plotted.
            var rows = new List<BatchResultRow> { Newborn, new BatchResultRow { Age = 287, Weight = 3.6 } };

            var model = new ModelBuilder(false, type).Build(Gender.Male, GraphType.BirthWeight, rows, isZScore, new NewBornRepository());

            var series = model.Series.Cast<LineSeries>().ToList();
            // The extra series is the measured points, drawn after the reference curves.
            Assert.Equal(curves + 1, series.Count);
            // 70 points per curve matches the 70 rows of the newborn birth-weight table pinned in
            // the repository tests.
            Assert.All(series.Take(curves), s => Assert.Equal(70, s.Points.Count));
            // X is the age in days and Y the weight, one point per row in input order.
            Assert.Equal(new[] { 280.0, 287.0 }, series.Last().Points.Select(p => p.X));
            Assert.Equal(new[] { 3.4, 3.6 }, series.Last().Points.Select(p => p.Y));
        }

        [Fact]
        public void Build_RunsTheINewbornLengthAxisFrom20To80()
        {
            var model = new ModelBuilder(false, ApplicationType.iNewborn).Build(Gender.Female, GraphType.Length, new List<BatchResultRow> { Newborn }, false, new NewBornRepository());

            // The vertical axis is the linear axis positioned on the left.
            var yAxis = model.Axes.OfType<LinearAxis>().Single(a => a.Position == AxisPosition.Left);
            Assert.Equal(20, yAxis.Minimum);
            Assert.Equal(80, yAxis.Maximum);
        }
    }
}
