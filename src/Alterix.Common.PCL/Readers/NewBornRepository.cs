/*
 * Supplies newborn reference data by reading CSV resources through the inherited ReadData. There
 * are separate centile and z-score tables for each of weight, head circumference and length, split
 * by boys and girls. GetMeasures loads the parameter table keyed by StandardParameter.Key. No
 * getter uses a calculator, and nothing in this class caches results, so each call reads its
 * resource again.
 */
using Alterix.Common.PCL.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alterix.Common.PCL.Readers
{
    public class NewBornRepository : BaseRepository
    {
        /// <summary>
        /// Passes null as the calculator. None of the overrides here call anything that needs one.
        /// </summary>
        public NewBornRepository()
            : base(null)
        {
        }

        public override List<StandardMeasure> GetBirthWeightStandardsBoys()
        {
            // The name string must match exactly what ReadData resolves. Renaming or moving a CSV
            // requires changing the matching literal.
            return ReadData<StandardMeasure>("Alterix.Common.PCL.Data.NewBorn.BirthweightStandardsBoys.csv");
        }

        public override List<ZScore> GetBirthWeightZScoresBoys()
        {
            return ReadData<ZScore>("Alterix.Common.PCL.Data.NewBorn.BirthweightZScoresBoys.csv");
        }

        public override List<StandardMeasure> GetBirthWeightStandardsGirls()
        {
            return ReadData<StandardMeasure>("Alterix.Common.PCL.Data.NewBorn.BirthweightStandardsGirls.csv");
        }

        public override List<ZScore> GetBirthWeightZScoresGirls()
        {
            return ReadData<ZScore>("Alterix.Common.PCL.Data.NewBorn.BirthweightZScoresGirls.csv");
        }

        public override List<StandardMeasure> GetHeadCircumferenceStandardsBoys()
        {
            return ReadData<StandardMeasure>("Alterix.Common.PCL.Data.NewBorn.HeadCircumferenceStandardsBoys.csv");
        }

        public override List<ZScore> GetHeadCircumferenceZScoresBoys()
        {
            return ReadData<ZScore>("Alterix.Common.PCL.Data.NewBorn.HeadCircumferenceZScoresBoys.csv");
        }

        public override List<StandardMeasure> GetHeadCircumferenceStandardsGirls()
        {
            return ReadData<StandardMeasure>("Alterix.Common.PCL.Data.NewBorn.HeadCircumferenceStandardsGirls.csv");
        }

        public override List<ZScore> GetHeadCircumferenceZScoresGirls()
        {
            return ReadData<ZScore>("Alterix.Common.PCL.Data.NewBorn.HeadCircumferenceZScoresGirls.csv");
        }

        public override List<StandardMeasure> GetLengthStandardsBoys()
        {
            return ReadData<StandardMeasure>("Alterix.Common.PCL.Data.NewBorn.LengthStandardsBoys.csv");
        }

        public override List<ZScore> GetLengthZScoresBoys()
        {
            return ReadData<ZScore>("Alterix.Common.PCL.Data.NewBorn.LengthZScoresBoys.csv");
        }

        public override List<StandardMeasure> GetLengthStandardsGirls()
        {
            return ReadData<StandardMeasure>("Alterix.Common.PCL.Data.NewBorn.LengthStandardsGirls.csv");
        }

        public override List<ZScore> GetLengthZScoresGirls()
        {
            return ReadData<ZScore>("Alterix.Common.PCL.Data.NewBorn.LengthZScoresGirls.csv");
        }

        /// <summary>
        /// ToDictionary throws ArgumentException if two rows share Type, Sex and GA, since they
        /// would produce the same Key.
        /// </summary>
        public override Dictionary<string, StandardParameter> GetMeasures()
        {
            return ReadData<StandardParameter>("Alterix.Common.PCL.Data.NewBorn.standards_parameters.csv").ToDictionary(x => x.Key, x => x);
        }

        /// <summary>
        /// Reports 33 to 42 as this data set's gestational week range. The table getters do not
        /// read it.
        /// </summary>
        public override Tuple<int, int> GetGestationalWeekRange()
        {
            return new Tuple<int, int>(33, 42);
        }
    }
}
