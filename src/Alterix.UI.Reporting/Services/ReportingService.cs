/*
 * Renders growth or scan measurements into a PDF that a caller writes to a stream. Each RawExport
 * overload asks ModelBuilder for two chart models per graph type, one passed on as the centile
 * chart and one as the z-score chart, and then hands them to Export with the rows. Export fills a
 * PdfSharp document page by page, using the Get* helpers to turn each row into strings for the
 * chosen graph type. Charts are rendered by OxyPlot into an in-memory PDF and placed as a form.
 * The application type, fixed at construction, is the only state, and every layout and label
 * choice reads it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Alterix.Common.PCL;
using Alterix.Common.PCL.Extensions;
using Alterix.Common.PCL.Models;
using Alterix.Common.PCL.Readers;
using OxyPlot;
using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using PdfSharp.Snippets.Font;
using Image = System.Drawing.Image;

namespace Alterix.UI.Reporting.Services
{
    /// <summary>
    /// Writes a PDF with one landscape A4 page for each requested graph type. Each page holds a
    /// logo, a title, a table of values and two charts; a long table goes on over further pages,
    /// with the charts on the last one. The application type controls the labels, the columns and
    /// the units.
    /// </summary>
    public class ReportingService
    {
        /// <summary>
        /// Set only by the constructor. It decides whether the sex column appears, whether the age
        /// header reads PMA or GA, and the head circumference caption and unit.
        /// </summary>
        private ApplicationType _type;

        /// <summary>
        /// Sets the fallback font resolver once, before any font is made, since PDFsharp finds no
        /// system fonts on some platforms.
        /// </summary>
        static ReportingService()
        {
            GlobalFontSettings.FallbackFontResolver = new FailsafeFontResolver();
        }

        /// <summary>
        /// Newborn is used when no type is given, so the sex column and GA header are shown.
        /// </summary>
        public ReportingService(ApplicationType type = ApplicationType.Newborn)
        {
            _type = type;
        }

        /// <summary>
        /// Wraps the single row in a list, so the table gets exactly one row. Build is called twice
        /// per graph type: with false for the models passed as centile charts and with true for the
        /// z-score ones.
        /// </summary>
        public void RawExport(Stream stream, string title, Gender gender, BatchResultRow data, List<GraphType> types, IRepository repository)
        {
            var modelBuilder = new ModelBuilder(true, _type);
            var centileModels = types.Select(type => modelBuilder.Build(gender, type, data, false, repository)).ToList();
            var zScoreModels = types.Select(type => modelBuilder.Build(gender, type, data, true, repository)).ToList();

            Export(stream, title, centileModels, zScoreModels, new List<BatchResultRow> { data }, types);
        }

        /// <summary>
        /// Same as the single-row overload, but the whole list feeds both the chart models and the
        /// table. An empty list still gives one page per type with headers and charts but no table
        /// rows.
        /// </summary>
        public void RawExport(Stream stream, string title, Gender gender, List<BatchResultRow> data, List<GraphType> types, IRepository repository)
        {
            var modelBuilder = new ModelBuilder(true, _type);
            var centileModels = types.Select(type => modelBuilder.Build(gender, type, data, false, repository)).ToList();
            var zScoreModels = types.Select(type => modelBuilder.Build(gender, type, data, true, repository)).ToList();

            Export(stream, title, centileModels, zScoreModels, data, types);
        }

        private void Export(Stream stream, string title, List<PlotModel> centileModels, List<PlotModel> zScoreModels, List<BatchResultRow> data, List<GraphType> types)
        {
            // The document is held in memory and reaches the stream only at Save. If any step
            // throws first, nothing is written.
            var document = new PdfDocument();

            var titleFont = GetTitleFont();
            var defaultFont = GetDefaultFont();
            var captionFont = GetCaptionFont();
            // The name must match the embedded manifest resource exactly; otherwise
            // GetImageResource throws ArgumentException before any page is built.
            var logo = GetImageResource("Alterix.UI.Reporting.Assets.Logo.png");

            // Left margin in points. Every column x below is an offset from it.
            var startX = 50;

            // One or more pages are built per graph type. Indexes into types, centileModels and
            // zScoreModels must line up, which holds because the RawExport overloads build both
            // model lists from types in the same order.
            for (int i = 0; i < types.Count; i++)
            {
                var page = GetPage(document);
                var gfx = XGraphics.FromPdfPage(page);

                gfx.DrawImage(logo, new XRect(startX, 20, 70, 50));
                gfx.DrawString(title, titleFont, XBrushes.Black, new XPoint(startX + 90, 60));

                var startY = 110;
                var tableRowsStartY = 125;
                // For TwentyScan the sex column is dropped, and every later column moves 100
                // points left to close the gap. Age then starts at 50 + 280 - 100 = 230, z-score
                // at 450 and centile at 550, instead of 330, 550 and 650.
                var shiftSex = 0;

                gfx.DrawString(GetChartTitle(types[i]), captionFont, XBrushes.Black, new XPoint(startX, startY));

                if (_type == ApplicationType.TwentyScan)
                {
                    shiftSex = 100;
                }
                else
                {
                    gfx.DrawString("MANUAL_ENTRY_SEX".GetTranslation(), captionFont, XBrushes.Black, new XPoint(startX + 180, startY));
                }

                if (_type == ApplicationType.TwentyScan || _type == ApplicationType.EighteenPlus)
                {
                    gfx.DrawString("MANUAL_ENTRY_PMA".GetTranslation(), captionFont, XBrushes.Black, new XPoint(startX + 280 - shiftSex, startY));
                }
                else
                {
                    gfx.DrawString("MANUAL_ENTRY_GA".GetTranslation(), captionFont, XBrushes.Black, new XPoint(startX + 280 - shiftSex, startY));
                }

                gfx.DrawString("MANUAL_ENTRY_Z_SCORE".GetTranslation(), captionFont, XBrushes.Black, new XPoint(startX + 500 - shiftSex, startY));
                gfx.DrawString("MANUAL_ENTRY_CENTILE".GetTranslation(), captionFont, XBrushes.Black, new XPoint(startX + 600 - shiftSex, startY));

                var distance = 15;
                var lineY = 4;
                // Integer division: (290 - 125) / 15 = 165 / 15 = 11 rows per page. With 25 rows,
                // the pages hold 11, 11 and 3 rows, and the charts land on the third page.
                var rowsPerPage = (290 - tableRowsStartY) / distance;

                // Each entry takes one row, 15 points below the previous one. A page holds the rows
                // that fit above the charts drawn at y = 290; the next rows go on at the same height
                // on a new page, and the charts are drawn on the page with the last rows.
                for (int j = 0, l = data.Count; j < l; j++)
                {
                    // Row index within the current page. When j is 11 or 22, row wraps to 0, so
                    // the row is drawn at the first table height on a fresh page.
                    var row = j % rowsPerPage;
                    if (j > 0 && row == 0)
                    {
                        // Reassigning gfx sends all further drawing, including the charts after
                        // the loop, to the newest page. Continuation pages carry no logo, title or
                        // column headers.
                        gfx = XGraphics.FromPdfPage(GetPage(document));
                    }

                    gfx.DrawString(GetMeasureValue(types[i], data[j]), defaultFont, XBrushes.Black, new XPoint(startX, tableRowsStartY + row * distance));

                    // Matches the header layout. A TwentyScan row skips the sex cell and keeps the
                    // same 100-point left shift for the remaining cells.
                    if (_type == ApplicationType.TwentyScan)
                    {
                        shiftSex = 100;
                    }
                    else
                    {
                        gfx.DrawString(GetSexValue(types[i], data[j]), defaultFont, XBrushes.Black, new XPoint(startX + 180, tableRowsStartY + row * distance));
                    }

                    // Age, z-score and centile cells use the same x offsets as their headers, so
                    // the columns line up whatever the shift.
                    gfx.DrawString(GetAgeValue(types[i], data[j]), defaultFont, XBrushes.Black, new XPoint(startX + 280 - shiftSex, tableRowsStartY + row * distance));
                    gfx.DrawString(GetMeasureZScore(types[i], data[j]), defaultFont, XBrushes.Black, new XPoint(startX + 500 - shiftSex, tableRowsStartY + row * distance));
                    gfx.DrawString(GetMeasureCentile(types[i], data[j]), defaultFont, XBrushes.Black, new XPoint(startX + 600 - shiftSex, tableRowsStartY + row * distance));

                    // The rule is drawn relative to the header baseline, not the row baseline,
                    // so each row's line sits just under the text of the row before it; a
                    // page's first line underlines the header, or tops the rows on a further page.
                    gfx.DrawLine(XPens.Black, startX, startY + row * distance + lineY, startX + 700 - shiftSex, startY + row * distance + lineY);
                }

                // The z-score chart sits at the left margin and the centile chart at x = 420. Each
                // form is 370 points wide, so the first ends exactly where the second begins.
                // Captions go at y = 290, just above the charts at y = 300.
                var zScoreForm = GetChartForm(zScoreModels[i]);
                gfx.DrawImage(zScoreForm, new XPoint(startX, 300));
                // The form is disposed right after being drawn; it must not be used again.
                zScoreForm.Dispose();
                gfx.DrawString("MANUAL_ENTRY_Z_SCORE".GetTranslation(), captionFont, XBrushes.Black, new XPoint(startX, 290));

                var centileForm = GetChartForm(centileModels[i]);
                gfx.DrawImage(centileForm, new XPoint(420, 300));
                centileForm.Dispose();
                gfx.DrawString("MANUAL_ENTRY_CENTILE".GetTranslation(), captionFont, XBrushes.Black, new XPoint(420, 290));
            }

            // The second argument leaves the stream open, so the caller still owns it and can read
            // or close it. The logo is disposed only after saving.
            document.Save(stream, false);
            logo.Dispose();
        }

        /// <summary>
        /// Every page, including table continuation pages, is A4 landscape, so all of the fixed
        /// coordinates above assume that size.
        /// </summary>
        private static PdfPage GetPage(PdfDocument document)
        {
            var page = document.AddPage();
            page.Size = PdfSharp.PageSize.A4;
            page.Orientation = PdfSharp.PageOrientation.Landscape;
            return page;
        }

        /// <summary>
        /// A new font is made on each call. The Arial family is resolved by PdfSharp, falling back
        /// to the resolver set in the static constructor.
        /// </summary>
        private XFont GetTitleFont()
        {
            return new XFont("Arial", 25, XFontStyleEx.Regular);
        }

        /// <summary>
        /// Regular weight, used for table cell text.
        /// </summary>
        private XFont GetDefaultFont()
        {
            return new XFont("Arial", 11, XFontStyleEx.Regular);
        }

        /// <summary>
        /// Same size as the default font but bold, used for headers and chart captions.
        /// </summary>
        private XFont GetCaptionFont()
        {
            return new XFont("Arial", 11, XFontStyleEx.Bold);
        }

        /// <summary>
        /// OxyPlot writes the chart as a one-page PDF of 370 by 300 points into memory. Its bytes
        /// are copied into a second stream that PdfSharp opens as a form, so the chart stays vector
        /// graphics rather than a bitmap. The caller disposes the returned form.
        /// </summary>
        private XPdfForm GetChartForm(PlotModel chartModel)
        {
            using (var pdfStream = new MemoryStream())
            {
                var exporter = new PdfExporter { Width = 370, Height = 300, Background = OxyColors.White };
                exporter.Export(chartModel, pdfStream);

                using (var ms = new MemoryStream(pdfStream.ToArray()))
                {
                    return XPdfForm.FromStream(ms);
                }
            }
        }

        /// <summary>
        /// Copies the raw bytes of a PDF object's stream and rewinds so decoding starts at the
        /// first byte. No PDF filter is undone here, so the bytes must already be in a format
        /// System.Drawing can decode.
        /// </summary>
        private Image ExportImage(PdfDictionary image)
        {
            using (var ms = new MemoryStream())
            {
                var br = new BinaryWriter(ms);
                br.Write(image.Stream.Value);
                br.Flush();
                ms.Position = 0;
                return Image.FromStream(ms);
            }
        }

        /// <summary>
        /// Reads from the assembly that contains this class, so the logo must be embedded there
        /// under the given name.
        /// </summary>
        private XImage GetImageResource(string name)
        {
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(name))
            {
                if (stream == null)
                {
                    throw new ArgumentException("No resource with name " + name);
                }

                // The image is read from the stream before the stream is disposed.
                return XImage.FromStream(stream);
            }
        }

        /// <summary>
        /// Turns a graph type into a translated caption for the table. A type with no matching case
        /// gets an empty caption. Head circumference uses the FHC key instead of HC for TwentyScan.
        /// </summary>
        private string GetChartTitle(GraphType measure)
        {
            var text = "";

            switch (measure)
            {
                case GraphType.WeightForAge:
                    text = "MANUAL_ENTRY_WEIGHT".GetTranslation();
                    break;
                case GraphType.LengthForAge:
                    text = "MANUAL_ENTRY_LENGTH".GetTranslation();
                    break;
                case GraphType.HeadCAForAge:
                    text = "MANUAL_ENTRY_HC".GetTranslation();
                    if (_type == ApplicationType.TwentyScan)
                    {
                        text = "MANUAL_ENTRY_FHC".GetTranslation();
                    }
                    break;
                case GraphType.BDForAge:
                    text = "MANUAL_ENTRY_BPD".GetTranslation();
                    break;
                case GraphType.OFDForAge:
                    text = "MANUAL_ENTRY_OFD".GetTranslation();
                    break;
                case GraphType.AbdCForAge:
                    text = "MANUAL_ENTRY_AC".GetTranslation();
                    break;
                case GraphType.FemurLengthForAge:
                    text = "MANUAL_ENTRY_FL".GetTranslation();
                    break;
            }

            return text;
        }

        /// <summary>
        /// Only Male and Female get translated text. Any other gender value prints the literal N/A.
        /// </summary>
        private string GetSexValue(GraphType measure, BatchResultRow batchResultRow)
        {
            return batchResultRow.Gender == Gender.Male ? "MANUAL_ENTRY_MALE".GetTranslation() :
                   batchResultRow.Gender == Gender.Female ? "MANUAL_ENTRY_FEMALE".GetTranslation() : "N/A";
        }

        /// <summary>
        /// Splits Age into whole sevens and a remainder, printed under the GA or PMA header. With
        /// an integer Age of 263, this gives "37 + 4".
        /// </summary>
        private string GetAgeValue(GraphType measure, BatchResultRow batchResultRow)
        {
            return string.Format("{0} + {1}", batchResultRow.Age / 7, batchResultRow.Age % 7);
        }

        /// <summary>
        /// The # placeholders drop trailing and leading zeros, so 3.50 prints as "3.5 kg" and 0.8
        /// as ".8 kg". The group separator inserts commas in large values, subject to the current
        /// culture. For head circumference, only the unit label changes with the application type;
        /// the value itself is not converted.
        /// </summary>
        private string GetMeasureValue(GraphType measure, BatchResultRow batchResultRow)
        {
            var text = "";

            switch (measure)
            {
                case GraphType.WeightForAge:
                    text = string.Format("{0:#,###.## kg;;}", batchResultRow.Weight);
                    break;
                case GraphType.LengthForAge:
                    text = string.Format("{0:#,###.## cm;;}", batchResultRow.Length);
                    break;
                case GraphType.HeadCAForAge:
                    text = _type == ApplicationType.TwentyScan ?
                           string.Format("{0:#,###.## mm;;}", batchResultRow.HeadCircumference) :
                           string.Format("{0:#,###.## cm;;}", batchResultRow.HeadCircumference);
                    break;
                case GraphType.BDForAge:
                    text = string.Format("{0:#,###.## mm;;}", batchResultRow.BiparietalDiameter);
                    break;
                case GraphType.OFDForAge:
                    text = string.Format("{0:#,###.## mm;;}", batchResultRow.OccipitofrontalDiameter);
                    break;
                case GraphType.AbdCForAge:
                    text = string.Format("{0:#,###.## mm;;}", batchResultRow.AbdominalCircumference);
                    break;
                case GraphType.FemurLengthForAge:
                    text = string.Format("{0:#,###.## mm;;}", batchResultRow.FemurLength);
                    break;
            }

            return text;
        }

        /// <summary>
        /// Centiles print with two decimals and culture group separators, so 50.126 shows as 50.13.
        /// An unmatched graph type leaves the cell empty.
        /// </summary>
        private string GetMeasureCentile(GraphType measure, BatchResultRow batchResultRow)
        {
            var text = "";

            switch (measure)
            {
                case GraphType.WeightForAge:
                    text = string.Format("{0:N2}", batchResultRow.WeightCentile);
                    break;
                case GraphType.LengthForAge:
                    text = string.Format("{0:N2}", batchResultRow.LengthCentile);
                    break;
                case GraphType.HeadCAForAge:
                    text = string.Format("{0:N2}", batchResultRow.HeadCircumferenceCentile);
                    break;
                case GraphType.BDForAge:
                    text = string.Format("{0:N2}", batchResultRow.BiparietalDiameterCentile);
                    break;
                case GraphType.OFDForAge:
                    text = string.Format("{0:N2}", batchResultRow.OccipitofrontalDiameterCentile);
                    break;
                case GraphType.AbdCForAge:
                    text = string.Format("{0:N2}", batchResultRow.AbdominalCircumferenceCentile);
                    break;
                case GraphType.FemurLengthForAge:
                    text = string.Format("{0:N2}", batchResultRow.FemurLengthCentile);
                    break;
            }

            return text;
        }

        /// <summary>
        /// Z-scores print with four decimals, so -1.23456 shows as -1.2346. Like the other helpers,
        /// an unmatched graph type gives an empty cell.
        /// </summary>
        private string GetMeasureZScore(GraphType measure, BatchResultRow batchResultRow)
        {
            var text = "";

            switch (measure)
            {
                case GraphType.WeightForAge:
                    text = string.Format("{0:N4}", batchResultRow.WeightZScore);
                    break;
                case GraphType.LengthForAge:
                    text = string.Format("{0:N4}", batchResultRow.LengthZScore);
                    break;
                case GraphType.HeadCAForAge:
                    text = string.Format("{0:N4}", batchResultRow.HeadCircumferenceZScore);
                    break;
                case GraphType.BDForAge:
                    text = string.Format("{0:N4}", batchResultRow.BiparietalDiameterZScore);
                    break;
                case GraphType.OFDForAge:
                    text = string.Format("{0:N4}", batchResultRow.OccipitofrontalDiameterZScore);
                    break;
                case GraphType.AbdCForAge:
                    text = string.Format("{0:N4}", batchResultRow.AbdominalCircumferenceZScore);
                    break;
                case GraphType.FemurLengthForAge:
                    text = string.Format("{0:N4}", batchResultRow.FemurLengthZScore);
                    break;
            }

            return text;
        }
    }
}
