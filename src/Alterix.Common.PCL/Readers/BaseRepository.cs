/*
 * Supplies growth-standard tables per gender and measure, either by parsing embedded CSV resources
 * or by generating rows from an IDataCalculator. A static constructor builds one shared CsvHelper
 * configuration with the row maps registered, and ReadData uses it for every resource. Each table
 * getter is virtual and returns a new empty list here, so a subclass overrides only the measures
 * it supports. The two builders walk the range from the abstract GetGestationalWeekRange, so a
 * subclass must supply that range, and they return empty lists when no calculator was given.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using CsvHelper.Configuration;
using Alterix.Common.PCL.Math;
using Alterix.Common.PCL.Models;
using Alterix.Common.PCL.Models.Mappers;
using CsvHelper;
using ZScore = Alterix.Common.PCL.Models.ZScore;

namespace Alterix.Common.PCL.Readers
{
    using Centile = Alterix.Common.PCL.Math.Centile;

    /// <summary>
    /// Base for the per-population repositories; its builders produce one row per day across the
    /// range a subclass returns from GetGestationalWeekRange.
    /// </summary>
    public abstract class BaseRepository : IRepository
    {
        #region Members

        /// <summary>
        /// Optional source of computed standards; when it is null, BuildCentileStandards and
        /// BuildZScoreStandards return empty lists instead of calling it.
        /// </summary>
        protected readonly IDataCalculator Calculator;
        /// <summary>
        /// Shared by all subclasses and all ReadData calls; set once by the static constructor
        /// before any member of the class is used.
        /// </summary>
        protected static readonly CsvConfiguration CsvConfiguration;

        #endregion

        #region Constructor

        static BaseRepository()
        {
            // Invariant culture parses decimal points in the CSV the same way whatever the device
            // locale; header names are lower-cased before matching and blank lines are skipped.
            CsvConfiguration = new CsvConfiguration(System.Globalization.CultureInfo.InvariantCulture)
            {
                PrepareHeaderForMatch = (header, index) => header.ToLower(),
                IgnoreBlankLines = true,
                Delimiter = ","
            };

            // CsvHelper uses a registered map for the record type that map is declared for, so
            // ReadData uses these column mappings rather than automatic member mapping.
            CsvConfiguration.RegisterClassMap<StandardMeasureMapper>();
            CsvConfiguration.RegisterClassMap<ZScoreMapper>();
            CsvConfiguration.RegisterClassMap<StandardParameterMapper>();
        }

        /// <summary>
        /// The calculator defaults to null, which makes both builder methods return empty lists.
        /// </summary>
        protected BaseRepository(IDataCalculator calculator = null)
        {
            Calculator = calculator;
        }

        #endregion

        /// <summary>
        /// This getter and every other table getter below return a fresh empty list, so callers get
        /// an empty table rather than null for any measure a subclass does not override.
        /// </summary>
        public virtual List<StandardMeasure> GetBirthWeightStandardsBoys()
        {
            return new List<StandardMeasure>();
        }
        public virtual List<ZScore> GetBirthWeightZScoresBoys()
        {
            return new List<ZScore>();
        }

        public virtual List<StandardMeasure> GetBirthWeightStandardsGirls()
        {
            return new List<StandardMeasure>();
        }

        public virtual List<ZScore> GetBirthWeightZScoresGirls()
        {
            return new List<ZScore>();
        }

        public virtual List<StandardMeasure> GetLengthStandardsBoys()
        {
            return new List<StandardMeasure>();
        }
        public virtual List<ZScore> GetLengthZScoresBoys()
        {
            return new List<ZScore>();
        }

        public virtual List<StandardMeasure> GetLengthStandardsGirls()
        {
            return new List<StandardMeasure>();
        }

        public virtual List<ZScore> GetLengthZScoresGirls()
        {
            return new List<ZScore>();
        }


        public virtual List<StandardMeasure> GetHeadCircumferenceStandardsBoys()
        {
            return new List<StandardMeasure>();
        }
        public virtual List<ZScore> GetHeadCircumferenceZScoresBoys()
        {
            return new List<ZScore>();
        }

        public virtual List<StandardMeasure> GetHeadCircumferenceStandardsGirls()
        {
            return new List<StandardMeasure>();
        }

        public virtual List<ZScore> GetHeadCircumferenceZScoresGirls()
        {
            return new List<ZScore>();
        }


        public virtual List<StandardMeasure> GetBiparietalDiameterStandardsBoys()
        {
            return new List<StandardMeasure>();
        }
        public virtual List<ZScore> GetBiparietalDiameterZScoresBoys()
        {
            return new List<ZScore>();
        }

        public virtual List<StandardMeasure> GetBiparietalDiameterStandardsGirls()
        {
            return new List<StandardMeasure>();
        }

        public virtual List<ZScore> GetBiparietalDiameterZScoresGirls()
        {
            return new List<ZScore>();
        }


        public virtual List<StandardMeasure> GetOccipitofrontalDiameterStandardsBoys()
        {
            return new List<StandardMeasure>();
        }
        public virtual List<ZScore> GetOccipitofrontalDiameterZScoresBoys()
        {
            return new List<ZScore>();
        }

        public virtual List<StandardMeasure> GetOccipitofrontalDiameterStandardsGirls()
        {
            return new List<StandardMeasure>();
        }

        public virtual List<ZScore> GetOccipitofrontalDiameterZScoresGirls()
        {
            return new List<ZScore>();
        }


        public virtual List<StandardMeasure> GetAbdominalCircumferenceStandardsBoys()
        {
            return new List<StandardMeasure>();
        }
        public virtual List<ZScore> GetAbdominalCircumferenceZScoresBoys()
        {
            return new List<ZScore>();
        }

        public virtual List<StandardMeasure> GetAbdominalCircumferenceStandardsGirls()
        {
            return new List<StandardMeasure>();
        }

        public virtual List<ZScore> GetAbdominalCircumferenceZScoresGirls()
        {
            return new List<ZScore>();
        }


        public virtual List<StandardMeasure> GetFemurLengthStandardsBoys()
        {
            return new List<StandardMeasure>();
        }
        public virtual List<ZScore> GetFemurLengthZScoresBoys()
        {
            return new List<ZScore>();
        }

        public virtual List<StandardMeasure> GetFemurLengthStandardsGirls()
        {
            return new List<StandardMeasure>();
        }

        public virtual List<ZScore> GetFemurLengthZScoresGirls()
        {
            return new List<ZScore>();
        }


        /// <summary>
        /// Inclusive first and last gestational week the repository covers; both builders loop over
        /// it, and RepositoryProvider uses it to choose a repository for a week number.
        /// </summary>
        public abstract Tuple<int, int> GetGestationalWeekRange();

        /// <summary>
        /// Default is an empty dictionary, so callers can enumerate the result without a null
        /// check.
        /// </summary>
        public virtual Dictionary<string, StandardParameter> GetMeasures()
        {
            return new Dictionary<string, StandardParameter>();
        }

        /// <summary>
        /// Loads an embedded resource from the assembly that contains BaseRepository and parses
        /// every CSV row into T with the shared configuration; resource must be the full manifest
        /// resource name.
        /// </summary>
        protected static List<T> ReadData<T>(string resource)
        {
            // An unknown resource name gives a null stream, which the StreamReader constructor
            // rejects with an ArgumentNullException.
            using (Stream stream = typeof(BaseRepository).GetTypeInfo().Assembly.GetManifestResourceStream(resource))
            using (StreamReader sr = new StreamReader(stream))
            using (CsvReader csvReader = new CsvReader(sr, CsvConfiguration))
            {
                // GetRecords is lazy, so ToList must run here while the reader and stream are
                // still open.
                return csvReader.GetRecords<T>().ToList();
            }
        }

        /// <summary>
        /// Generates centile rows for each day of the range: every week i yields a row labelled i+0
        /// and six rows i+1 to i+6, each holding seven centile values from the calculator.
        /// </summary>
        protected virtual List<StandardMeasure> BuildCentileStandards(Gender gender, MeasureType type)
        {
            if (Calculator == null)
            {
                return new List<StandardMeasure>();
            }

            List<StandardMeasure> result = new List<StandardMeasure>();
            // Both ends are inclusive and the last week still gets its six day rows: a range of 14
            // to 40 gives 27 weeks times 7 = 189 rows, ending at 40+6.
            Tuple<int, int> weekRange = GetGestationalWeekRange();
            for (int i = weekRange.Item1; i <= weekRange.Item2; i++)
            {
                StandardMeasure week = new StandardMeasure();
                week.GestationalAge = $"{i}+0";
                week.Third = Calculator.ComputeStandardForCentile(Centile.C3, i, gender, type);
                week.Fifth = Calculator.ComputeStandardForCentile(Centile.C5, i, gender, type);
                week.Tenth = Calculator.ComputeStandardForCentile(Centile.C10, i, gender, type);
                week.Fiftieth = Calculator.ComputeStandardForCentile(Centile.C50, i, gender, type);
                week.Ninetieth = Calculator.ComputeStandardForCentile(Centile.C90, i, gender, type);
                week.NinetyFifth = Calculator.ComputeStandardForCentile(Centile.C95, i, gender, type);
                week.NinetySeventh = Calculator.ComputeStandardForCentile(Centile.C97, i, gender, type);

                result.Add(week);

                // j stops at 6 because day 7 is the next week's +0 row.
                for (int j = 1; j < 7; j++)
                {
                    StandardMeasure day = new StandardMeasure();
                    // The cast to double avoids integer division; for i = 14 and j = 3 this is (98
                    // + 3) / 7 = 101 / 7, about 14.43 weeks.
                    double decimalWeek = ((double)i * 7 + j) / 7;
                    day.GestationalAge = $"{i}+{j}";
                    day.Third = Calculator.ComputeStandardForCentile(Centile.C3, decimalWeek, gender, type);
                    day.Fifth = Calculator.ComputeStandardForCentile(Centile.C5, decimalWeek, gender, type);
                    day.Tenth = Calculator.ComputeStandardForCentile(Centile.C10, decimalWeek, gender, type);
                    day.Fiftieth = Calculator.ComputeStandardForCentile(Centile.C50, decimalWeek, gender, type);
                    day.Ninetieth = Calculator.ComputeStandardForCentile(Centile.C90, decimalWeek, gender, type);
                    day.NinetyFifth = Calculator.ComputeStandardForCentile(Centile.C95, decimalWeek, gender, type);
                    day.NinetySeventh = Calculator.ComputeStandardForCentile(Centile.C97, decimalWeek, gender, type);

                    result.Add(day);
                }
            }

            return result;
        }

        /// <summary>
        /// Same day-by-day walk as BuildCentileStandards, but each row holds the calculator's
        /// values at z-scores from -3 to +3 instead of at centiles.
        /// </summary>
        protected virtual List<ZScore> BuildZScoreStandards(Gender gender, MeasureType type)
        {
            if (Calculator == null)
            {
                return new List<ZScore>();
            }

            List<ZScore> result = new List<ZScore>();
            // An empty range, where Item1 is greater than Item2, skips the loop and returns an
            // empty list.
            Tuple<int, int> weekRange = GetGestationalWeekRange();
            for (int i = weekRange.Item1; i <= weekRange.Item2; i++)
            {
                ZScore week = new ZScore();
                week.GestationalAge = $"{i}+0";
                week.Minus1 = Calculator.ComputeStandardForZScore(PCL.Math.ZScore.Minus1, i, gender, type);
                week.Minus2 = Calculator.ComputeStandardForZScore(PCL.Math.ZScore.Minus2, i, gender, type);
                week.Minus3 = Calculator.ComputeStandardForZScore(PCL.Math.ZScore.Minus3, i, gender, type);
                week.Zero = Calculator.ComputeStandardForZScore(PCL.Math.ZScore.Zero, i, gender, type);
                week.Plus1 = Calculator.ComputeStandardForZScore(PCL.Math.ZScore.Plus1, i, gender, type);
                week.Plus2 = Calculator.ComputeStandardForZScore(PCL.Math.ZScore.Plus2, i, gender, type);
                week.Plus3 = Calculator.ComputeStandardForZScore(PCL.Math.ZScore.Plus3, i, gender, type);

                result.Add(week);

                for (int j = 1; j < 7; j++)
                {
                    ZScore day = new ZScore();
                    // Fractional age in weeks, as in the centile builder: week 20 day 6 becomes
                    // 146 / 7, about 20.86.
                    double decimalWeek = ((double)i * 7 + j) / 7;
                    day.GestationalAge = $"{i}+{j}";
                    day.Minus1 = Calculator.ComputeStandardForZScore(PCL.Math.ZScore.Minus1, decimalWeek, gender, type);
                    day.Minus2 = Calculator.ComputeStandardForZScore(PCL.Math.ZScore.Minus2, decimalWeek, gender, type);
                    day.Minus3 = Calculator.ComputeStandardForZScore(PCL.Math.ZScore.Minus3, decimalWeek, gender, type);
                    day.Zero = Calculator.ComputeStandardForZScore(PCL.Math.ZScore.Zero, decimalWeek, gender, type);
                    day.Plus1 = Calculator.ComputeStandardForZScore(PCL.Math.ZScore.Plus1, decimalWeek, gender, type);
                    day.Plus2 = Calculator.ComputeStandardForZScore(PCL.Math.ZScore.Plus2, decimalWeek, gender, type);
                    day.Plus3 = Calculator.ComputeStandardForZScore(PCL.Math.ZScore.Plus3, decimalWeek, gender, type);

                    result.Add(day);
                }
            }

            return result;
        }


    }
}
