/*
 * Builds OxyPlot chart models that draw a child's growth measurements against reference curves.
 * Each Build sets up an X axis whose tick labels show the value divided by 7 and a Y axis chosen
 * by GraphType. It then adds seven reference line series (z-scores or percentiles) read from an
 * IRepository for the given gender, and finally overlays the measured data. The single-row Build
 * draws a point with crosshair lines on screen, or a marker series when exporting. The list Build
 * always draws a marker series and can attach a mouse handler to it. The application type and the
 * three curve colours are fixed at construction and shared by every Build call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alterix.Common.PCL;
using Alterix.Common.PCL.Extensions;
using Alterix.Common.PCL.Models;
using Alterix.Common.PCL.Readers;
using OxyPlot;
using OxyPlot.Annotations;
using OxyPlot.Axes;
using OxyPlot.Series;
using Axis = OxyPlot.Axes.Axis;

namespace Alterix.UI.Reporting.Services
{
    /// <summary>
    /// Holds no per-chart state, so one instance can build any number of models as long as the same
    /// export flag, colours and application type suit them all.
    /// </summary>
    public class ModelBuilder
    {
        /// <summary>
        /// Controls the Y-axis title for head circumference, the iNewborn axis limits, and whether
        /// the 5th and 95th percentile curves are drawn.
        /// </summary>
        private ApplicationType _applicationType;

        #region Fields

        /// <summary>
        /// When true, X ticks are spaced twice as wide, curve-end labels shrink from 12 to 7, and
        /// the single-row Build uses a marker series instead of annotations.
        /// </summary>
        private readonly bool _isForExport;

        /// <summary>
        /// Default curve colours. Red marks the -2/+2 z-score curves and the 5th/95th percentiles,
        /// orange marks -1/+1 and the 10th/90th, and green marks the median or 50th. The outermost
        /// curves are always black.
        /// </summary>
        private OxyColor _red = OxyColor.Parse("#990000");
        private OxyColor _orange = OxyColor.Parse("#FFFFA20E");
        private OxyColor _green = OxyColor.Parse("#006600");
        #endregion

        #region ctor

        /// <summary>
        /// The type defaults to iFCMApp, which is the only type that draws all seven percentile
        /// curves.
        /// </summary>
        public ModelBuilder(bool isForExport, ApplicationType type = ApplicationType.iFCMApp)
        {
            _isForExport = isForExport;
            _applicationType = type;
        }

        /// <summary>
        /// Chains to the two-argument constructor first, so the flag and type are set before the
        /// default colours are overwritten.
        /// </summary>
        public ModelBuilder(bool isForExport, OxyColor red, OxyColor orange, OxyColor green, ApplicationType type = ApplicationType.iFCMApp) : this(isForExport, type)
        {
            _red = red;
            _orange = orange;
            _green = green;
        }

        #endregion

        /// <summary>
        /// Charts one result row. An unknown graph type throws from GetYAxisName while the Y axis
        /// is being built, before any repository call is made. On screen, the row's graph type must
        /// be Length, BirthWeight or HeadCircumference, or the annotation step throws.
        /// </summary>
        public PlotModel Build(Gender gender, GraphType type, BatchResultRow data, bool isZScore, IRepository repository)
        {
            var graphModel = new PlotModel
            {
                PlotAreaBorderThickness = new OxyThickness(0),
                TitleFont = "Arial",
                TitleFontSize = 15,
                IsLegendVisible = false
            };

            // With the screen step of 7, ticks fall at 0, 7, 14 and are labelled 0, 1, 2. With the
            // export step of 14 they are labelled 0, 2, 4. Values between ticks would format as
            // fractions, such as 10/7 giving 1.428….
            var xAxis = new LinearAxis
            {
                Position = AxisPosition.Bottom,
                Title = "MANUAL_ENTRY_GA_GRAPH".GetTranslation(),
                MinimumPadding = 0.1,
                MaximumPadding = 0.1,
                AxislineStyle = LineStyle.Solid,
                MajorStep = _isForExport ? 14 : 7,
                MinorStep = _isForExport ? 7 : 1,
                LabelFormatter = value => string.Format("{0}", value / 7)
            };

            graphModel.Axes.Add(xAxis);

            // Only the absolute minimum is set here, so the visible range still auto-fits the data
            // but cannot be panned or zoomed below GetYAxisMin.
            var yAxis = new LinearAxis
            {
                Title = GetYAxisName(type),
                MinimumPadding = 0.1,
                MaximumPadding = 0.1,
                AxislineStyle = LineStyle.Solid,
                AbsoluteMinimum = GetYAxisMin(type)
            };

            graphModel.Axes.Add(yAxis);

            // Reference curves are added before the measured data, so the data is drawn on top of
            // them.
            foreach (var serie in GetStandardSeries(gender, type, isZScore, repository))
            {
                graphModel.Series.Add(serie);
            }

            // The export branch wraps the row in a one-item list and passes no handler, so the
            // exported chart holds the point as a marker series rather than as annotations.
            if (_isForExport)
            {
                foreach (var annotation in GetAnnotations(new List<BatchResultRow> {data}, type, null))
                {
                    graphModel.Series.Add(annotation);
                }
            }
            else
            {
                foreach (var annotation in GetAnnotations(data, type))
                {
                    graphModel.Annotations.Add(annotation);
                }
            }
            
            // The chart title repeats the Y-axis name, so the same translation key labels both.
            graphModel.Title = GetYAxisName(type);

            return graphModel;
        }

        /// <summary>
        /// Charts many rows as one marker series. Unlike the single-row overload, it also fixes the
        /// Y range through GetYAxisMax, which throws for iNewborn when the type is not Length,
        /// BirthWeight or HeadCircumference.
        /// </summary>
        public PlotModel Build(Gender gender, GraphType type, List<BatchResultRow> data, bool isZScore, IRepository repository, EventHandler<OxyMouseDownEventArgs> handler = null)
        {
            var graphModel = new PlotModel
            {
                PlotAreaBorderThickness = new OxyThickness(0),
                TitleFont = "Arial",
                TitleFontSize = 15,
                IsLegendVisible = false
            };

            var xAxis = new LinearAxis
            {
                Position = AxisPosition.Bottom,
                Title = "MANUAL_ENTRY_PMA_GRAPH".GetTranslation(),
                MinimumPadding = 0.1,
                MaximumPadding = 0.1,
                AxislineStyle = LineStyle.Solid,
                MajorStep = _isForExport ? 14 : 7,
                MinorStep = _isForExport ? 7 : 1,
                LabelFormatter = value => string.Format("{0}", value / 7)
            };

            graphModel.Axes.Add(xAxis);


            // Minimum and AbsoluteMinimum take the same value, so the axis starts at the floor and
            // cannot move below it. For every application type except iNewborn, Maximum is NaN,
            // which OxyPlot treats as automatic.
            var yAxis = new LinearAxis
            {
                Title = GetYAxisName(type),
                MinimumPadding = 0.1,
                MaximumPadding = 0.1,
                AxislineStyle = LineStyle.Solid,
                Minimum = GetYAxisMin(type),
                Maximum = GetYAxisMax(type),
                AbsoluteMinimum = GetYAxisMin(type)
            };


            graphModel.Axes.Add(yAxis);

            foreach (var serie in GetStandardSeries(gender, type, isZScore, repository))
            {
                graphModel.Series.Add(serie);
            }

            // The optional handler is attached to the data series, so clicks on the measured
            // points reach the caller.
            foreach (var annotation in GetAnnotations(data, type, handler))
            {
                graphModel.Series.Add(annotation);
            }

            graphModel.Title = GetYAxisName(type);

            return graphModel;
        }


        #region helpers

        /// <summary>
        /// Maps a graph type to its translated title. This method is public, and both the axes and
        /// the data series reuse it, so any type it does not list throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public string GetYAxisName(GraphType graphType)
        {
            switch (graphType)
            {
                case GraphType.BirthWeight:
                    return "MANUAL_ENTRY_WEIGHT_GRAPH".GetTranslation();
                case GraphType.Length:
                    return "MANUAL_ENTRY_LENGTH_GRAPH".GetTranslation();
                // For head circumference, only iGrow uses the FHC key; every other application
                // type gets the HC key.
                case GraphType.HeadCircumference:
                    return _applicationType != ApplicationType.iGrow
                        ? "MANUAL_ENTRY_HC_GRAPH".GetTranslation()
                        : "MANUAL_ENTRY_FHC_GRAPH".GetTranslation();
                case GraphType.BiparietalDiameter:
                    return "MANUAL_ENTRY_BPD_GRAPH".GetTranslation();
                case GraphType.OccipitofrontalDiameter:
                    return "MANUAL_ENTRY_OFD_GRAPH".GetTranslation();
                case GraphType.AbdominalCircumference:
                    return "MANUAL_ENTRY_AC_GRAPH".GetTranslation();
                case GraphType.FemurLength:
                    return "MANUAL_ENTRY_FL_GRAPH".GetTranslation();
                default:
                    throw new ArgumentOutOfRangeException("graphType");
            }
        }

        /// <summary>
        /// Gives a near-zero floor by default, which keeps the axis from padding below zero. Only
        /// iNewborn raises the floor: to 20 for Length and 15 for HeadCircumference.
        /// </summary>
        private double GetYAxisMin(GraphType graphType)
        {
            var result = 1E-08;

            if (_applicationType == ApplicationType.iNewborn)
            {
                switch (graphType)
                {
                    case GraphType.Length:
                        result = 20;
                        break;
                    case GraphType.HeadCircumference:
                        result = 15;
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// NaN lets OxyPlot fit the top of the axis to the data. Only iNewborn pins the maximum: 80
        /// for Length and 50 for HeadCircumference.
        /// </summary>
        private double GetYAxisMax(GraphType graphType)
        {
            if (_applicationType == ApplicationType.iNewborn)
            {
                switch (graphType)
                {
                    case GraphType.Length:
                        return 80;
                    case GraphType.BirthWeight:
                        return Double.NaN;
                    case GraphType.HeadCircumference:
                        return 50;

                    // Under iNewborn, any type other than the three listed throws here, even
                    // though GetYAxisMin accepts it.
                    default:
                        throw new ArgumentOutOfRangeException("graphType");
                }
            }

            return Double.NaN;
        }

        /// <summary>
        /// Returns seven curves in z-score mode. In percentile mode it returns seven for iFCMApp
        /// and five for other types, because the 5th and 95th are skipped.
        /// </summary>
        private IEnumerable<Series> GetStandardSeries(Gender gender, GraphType graphType, bool isZScore, IRepository repository)
        {
            var result = new List<Series>();

            if (isZScore)
            {
                var values = GetZScores(gender, graphType, repository);

                // The indexes 0 to 6 pick columns in each ZScore row's Data, from -3 up to +3. The
                // median is column 3.
                result.Add(GetZScoreSerie("-3", 0, values, OxyColors.Black));
                result.Add(GetZScoreSerie("-2", 1, values, _red));
                result.Add(GetZScoreSerie("-1", 2, values, _orange));
                result.Add(GetZScoreSerie("GRAPH_MEDIAN".GetTranslation(), 3, values, _green));
                result.Add(GetZScoreSerie("+1", 4, values, _orange));
                result.Add(GetZScoreSerie("+2", 5, values, _red));
                result.Add(GetZScoreSerie("+3", 6, values, OxyColors.Black));
            }
            else
            {
                var values = GetStandardMeasures(gender, graphType, repository);

                // The percentile indexes stay fixed, so columns 1 and 5 are still expected even
                // when their curves are skipped. Each row therefore needs at least seven Data
                // entries.
                result.Add(GetSerie("3rd", 0, values, OxyColors.Black));

                if (_applicationType == ApplicationType.iFCMApp)
                {
                    result.Add(GetSerie("5th", 1, values, _red));
                }

                result.Add(GetSerie("10th", 2, values, _orange));
                result.Add(GetSerie("50th", 3, values, _green));
                result.Add(GetSerie("90th", 4, values, _orange));

                if (_applicationType == ApplicationType.iFCMApp)
                {
                    result.Add(GetSerie("95th", 5, values, _red));
                }

                result.Add(GetSerie("97th", 6, values, OxyColors.Black));
            }

            return result;
        }

        /// <summary>
        /// Builds the on-screen marker for one row: a filled circle at (Age, measurement), plus a
        /// vertical and a horizontal line through it that form a crosshair.
        /// </summary>
        private IEnumerable<Annotation> GetAnnotations(BatchResultRow data, GraphType graphType)
        {
            // The explicit cast throws if Age has no value.
            var centerLine = new PointAnnotation
            {
                X = (double)data.Age,
                Shape = MarkerType.Circle,
                Fill = OxyColors.DarkTurquoise
            };

            // A missing measurement becomes 0 through GetValueOrDefault, so the point sits on the
            // X axis instead of being left out.
            switch (graphType)
            {
                case GraphType.Length:
                    centerLine.Y = data.Length.GetValueOrDefault();
                    break;
                case GraphType.BirthWeight:
                    centerLine.Y = data.Weight.GetValueOrDefault();
                    break;
                case GraphType.HeadCircumference:
                    centerLine.Y =data.HeadCircumference.GetValueOrDefault();
                    break;
                default:
                    throw new ArgumentOutOfRangeException("graphType");
            }

            // Both lines take their position from the circle, so Y must be set in the switch above
            // before they are created.
            var verticalLine = new LineAnnotation
            {
                Type = LineAnnotationType.Vertical,
                X = centerLine.X,
            };

            var horizontalLine = new LineAnnotation
            {
                Type = LineAnnotationType.Horizontal,
                Y = centerLine.Y,
            };

            return new Annotation[] { centerLine, verticalLine, horizontalLine };
        }

        /// <summary>
        /// Turns rows into one series of circles with no connecting line, because StrokeThickness
        /// is 0. Every row must have an Age, or Value throws.
        /// </summary>
        private IEnumerable<Series> GetAnnotations(List<BatchResultRow> data, GraphType graphType, EventHandler<OxyMouseDownEventArgs> handler)
        {
            // The TrackerKey lets a view pick a tracker that matches this series.
            var series = new LineSeries
            {
                Title = GetYAxisName(graphType),
                StrokeThickness = 0,
                LineLegendPosition = LineLegendPosition.None,
                MarkerFill = OxyColors.DarkTurquoise,
                MarkerStroke = OxyColors.DarkTurquoise,
                MarkerType = MarkerType.Circle,
                TrackerKey = "Calculations",
                MarkerSize = 5
            };

            foreach (var row in data)
            {
                // There is no default case, so rows for an unlisted graph type add no points and
                // the series comes back empty instead of throwing. Missing measurements plot at 0.
                switch (graphType)
                {
                    case GraphType.BirthWeight:
                        series.Points.Add(new DataPoint(row.Age.Value, row.Weight.GetValueOrDefault()));
                        break;
                    case GraphType.Length:
                        series.Points.Add(new DataPoint(row.Age.Value, row.Length.GetValueOrDefault()));
                        break;
                    case GraphType.HeadCircumference:
                        series.Points.Add(new DataPoint(row.Age.Value, row.HeadCircumference.GetValueOrDefault()));
                        break;
                    case GraphType.BiparietalDiameter:
                        series.Points.Add(new DataPoint(row.Age.Value, row.BiparietalDiameter.GetValueOrDefault()));
                        break;
                    case GraphType.OccipitofrontalDiameter:
                        series.Points.Add(new DataPoint(row.Age.Value, row.OccipitofrontalDiameter.GetValueOrDefault()));
                        break;
                    case GraphType.AbdominalCircumference:
                        series.Points.Add(new DataPoint(row.Age.Value, row.AbdominalCircumference.GetValueOrDefault()));
                        break;
                    case GraphType.FemurLength:
                        series.Points.Add(new DataPoint(row.Age.Value, row.FemurLength.GetValueOrDefault()));
                        break;
                }
            }

            // The handler is attached only to this data series, never to the reference curves.
            if (handler != null)
            {
                series.MouseDown += handler;
            }

            return new[] { series };
        }

        /// <summary>
        /// Dispatches to the per-type percentile lookups. This switch lists the same seven types as
        /// GetYAxisName.
        /// </summary>
        private List<StandardMeasure> GetStandardMeasures(Gender gender, GraphType graphType, IRepository repository)
        {
            switch (graphType)
            {
                case GraphType.Length:
                    return GetLengthMeasures(gender, repository);
                case GraphType.BirthWeight:
                    return GetBirthWeightMeasures(gender, repository);
                case GraphType.HeadCircumference:
                    return GetHeadCircumferenceMeasures(gender, repository);
                case GraphType.BiparietalDiameter:
                    return GetBiparietalDiameterMeasures(gender, repository);
                case GraphType.OccipitofrontalDiameter:
                    return GetOccipitofrontalDiameterMeasures(gender, repository);
                case GraphType.AbdominalCircumference:
                    return GetAbdominalCircumferenceMeasures(gender, repository);
                case GraphType.FemurLength:
                    return GetFemurLengthMeasures(gender, repository);
                default:
                    throw new ArgumentOutOfRangeException("graphType");
            }
        }

        /// <summary>
        /// This is the z-score counterpart of GetStandardMeasures, with the same seven types and
        /// the same exception for any other.
        /// </summary>
        private List<ZScore> GetZScores(Gender gender, GraphType graphType, IRepository repository)
        {
            switch (graphType)
            {
                case GraphType.Length:
                    return GetLengthZScores(gender, repository);
                case GraphType.BirthWeight:
                    return GetBirthWeightZScores(gender, repository);
                case GraphType.HeadCircumference:
                    return GetHeadCircumferenceZScores(gender, repository);
                case GraphType.BiparietalDiameter:
                    return GetBiparietalDiameterZScores(gender, repository);
                case GraphType.OccipitofrontalDiameter:
                    return GetOccipitofrontalDiameterZScores(gender, repository);
                case GraphType.AbdominalCircumference:
                    return GetAbdominalCircumferenceZScores(gender, repository);
                case GraphType.FemurLength:
                    return GetFemurLengthZScores(gender, repository);
                default:
                    throw new ArgumentOutOfRangeException("graphType");
            }
        }

        /// <summary>
        /// Builds one reference curve from column dataIndex of every row, using row.Age as X.
        /// Points are added in the order the repository returns the rows.
        /// </summary>
        private LineSeries GetSerie(string name, int dataIndex, IEnumerable<StandardMeasure> values, OxyColor color)
        {
            const string yLabel = "MANUAL_ENTRY_PMD_GRAPH";

            // In OxyPlot's tracker format, {0} is the series title, {2} the X value and {4} the Y
            // value. This string labels X with the PMD translation and Y with the axis title
            // ({3}).
            var series = new LineSeries
            {
                Title = name,
                Color = color,
                StrokeThickness = 2,
                FontSize = _isForExport ? 7 : 12,
                LineLegendPosition = LineLegendPosition.End,
                TrackerFormatString = "{0} " + Environment.NewLine + yLabel.GetTranslation() + ": {2} " + Environment.NewLine + "{3}: {4} ",
            };

            // Each Data entry is cast to double for DataPoint. An index past the end of Data
            // throws.
            series.Points.AddRange(values.Select(row => new DataPoint(row.Age, (double)row.Data[dataIndex])));

            return series;
        }

        /// <summary>
        /// Matches GetSerie line for line except that it reads ZScore rows, so any style change
        /// should be made to both.
        /// </summary>
        private LineSeries GetZScoreSerie(string name, int dataIndex, IEnumerable<ZScore> values, OxyColor color)
        {
            const string yLabel = "MANUAL_ENTRY_PMD_GRAPH";

            var series = new LineSeries
            {
                Title = name,
                Color = color,
                StrokeThickness = 2,
                FontSize = _isForExport ? 7 : 12,
                LineLegendPosition = LineLegendPosition.End,
                TrackerFormatString = "{0} " + Environment.NewLine + yLabel.GetTranslation() + ": {2} " + Environment.NewLine + "{3}: {4} ",
            };

            series.Points.AddRange(values.Select(row => new DataPoint(row.Age, (double)row.Data[dataIndex])));

            return series;
        }

        /// <summary>
        /// Any gender other than Male gets the girls' table. The same rule applies in every lookup
        /// below.
        /// </summary>
        private List<StandardMeasure> GetBirthWeightMeasures(Gender gender, IRepository repository)
        {
            return gender == Gender.Male ? repository.GetBirthWeightStandardsBoys() : repository.GetBirthWeightStandardsGirls();
        }

        private List<StandardMeasure> GetLengthMeasures(Gender gender, IRepository repository)
        {
            return gender == Gender.Male ? repository.GetLengthStandardsBoys() : repository.GetLengthStandardsGirls();
        }

        private List<StandardMeasure> GetHeadCircumferenceMeasures(Gender gender, IRepository repository)
        {
            return gender == Gender.Male ? repository.GetHeadCircumferenceStandardsBoys() : repository.GetHeadCircumferenceStandardsGirls();
        }

        private List<StandardMeasure> GetBiparietalDiameterMeasures(Gender gender, IRepository repository)
        {
            return gender == Gender.Male ? repository.GetBiparietalDiameterStandardsBoys() : repository.GetBiparietalDiameterStandardsGirls();
        }

        private List<StandardMeasure> GetOccipitofrontalDiameterMeasures(Gender gender, IRepository repository)
        {
            return gender == Gender.Male ? repository.GetOccipitofrontalDiameterStandardsBoys() : repository.GetOccipitofrontalDiameterStandardsGirls();
        }

        private List<StandardMeasure> GetAbdominalCircumferenceMeasures(Gender gender, IRepository repository)
        {
            return gender == Gender.Male ? repository.GetAbdominalCircumferenceStandardsBoys() : repository.GetAbdominalCircumferenceStandardsGirls();
        }

        private List<StandardMeasure> GetFemurLengthMeasures(Gender gender, IRepository repository)
        {
            return gender == Gender.Male ? repository.GetFemurLengthStandardsBoys() : repository.GetFemurLengthStandardsGirls();
        }

        /// <summary>
        /// Like the measure lookups above, these return whatever list the repository gives, with no
        /// copying or checks.
        /// </summary>
        private List<ZScore> GetBirthWeightZScores(Gender gender, IRepository repository)
        {
            return gender == Gender.Male ? repository.GetBirthWeightZScoresBoys() : repository.GetBirthWeightZScoresGirls();
        }


        private List<ZScore> GetLengthZScores(Gender gender, IRepository repository)
        {
            return gender == Gender.Male ? repository.GetLengthZScoresBoys() : repository.GetLengthZScoresGirls();
        }

        private List<ZScore> GetHeadCircumferenceZScores(Gender gender, IRepository repository)
        {
            return gender == Gender.Male ? repository.GetHeadCircumferenceZScoresBoys() : repository.GetHeadCircumferenceZScoresGirls();
        }

        private List<ZScore> GetBiparietalDiameterZScores(Gender gender, IRepository repository)
        {
            return gender == Gender.Male ? repository.GetBiparietalDiameterZScoresBoys() : repository.GetBiparietalDiameterZScoresGirls();
        }

        private List<ZScore> GetOccipitofrontalDiameterZScores(Gender gender, IRepository repository)
        {
            return gender == Gender.Male ? repository.GetOccipitofrontalDiameterZScoresBoys() : repository.GetOccipitofrontalDiameterZScoresGirls();
        }

        private List<ZScore> GetAbdominalCircumferenceZScores(Gender gender, IRepository repository)
        {
            return gender == Gender.Male ? repository.GetAbdominalCircumferenceZScoresBoys() : repository.GetAbdominalCircumferenceZScoresGirls();
        }

        private List<ZScore> GetFemurLengthZScores(Gender gender, IRepository repository)
        {
            return gender == Gender.Male ? repository.GetFemurLengthZScoresBoys() : repository.GetFemurLengthZScoresGirls();
        }

        #endregion
    }
}
