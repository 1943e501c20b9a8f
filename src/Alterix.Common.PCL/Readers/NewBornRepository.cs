using Alterix.Common.PCL.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alterix.Common.PCL.Readers
{
    /// <summary>
    /// Serves the term-newborn reference tables from CSV resources embedded in the assembly. Passes
    /// a null calculator to the base, so every table here is read from a file rather than computed.
    /// </summary>
    public class NewBornRepository : BaseRepository
    {
        public NewBornRepository()
            : base(null)
        {
        }

        public override List<StandardMeasure> GetBirthWeightStandardsBoys()
        {
            // The resource name must match the embedded file's namespace path exactly; a renamed
            // or moved file makes this lookup fail at run time, not at build.
            var rows = ReadData<StandardMeasure>("Alterix.Common.PCL.Data.NewBorn.BirthweightStandardsBoys.csv");
            return rows;
        }

        public override List<ZScore> GetBirthWeightZScoresBoys()
        {
            var rows = ReadData<ZScore>("Alterix.Common.PCL.Data.NewBorn.BirthweightZScoresBoys.csv");
            return rows;
        }

        public override List<StandardMeasure> GetBirthWeightStandardsGirls()
        {
            var rows = ReadData<StandardMeasure>("Alterix.Common.PCL.Data.NewBorn.BirthweightStandardsGirls.csv");
            return rows;
        }

        public override List<ZScore> GetBirthWeightZScoresGirls()
        {
            var rows = ReadData<ZScore>("Alterix.Common.PCL.Data.NewBorn.BirthweightZScoresGirls.csv");
            return rows;
        }

        public override List<StandardMeasure> GetHeadCircumferenceStandardsBoys()
        {
            var rows = ReadData<StandardMeasure>("Alterix.Common.PCL.Data.NewBorn.HeadCircumferenceStandardsBoys.csv");
            return rows;
        }

        public override List<ZScore> GetHeadCircumferenceZScoresBoys()
        {
            var rows = ReadData<ZScore>("Alterix.Common.PCL.Data.NewBorn.HeadCircumferenceZScoresBoys.csv");
            return rows;
        }

        public override List<StandardMeasure> GetHeadCircumferenceStandardsGirls()
        {
            var rows = ReadData<StandardMeasure>("Alterix.Common.PCL.Data.NewBorn.HeadCircumferenceStandardsGirls.csv");
            return rows;
        }

        public override List<ZScore> GetHeadCircumferenceZScoresGirls()
        {
            var rows = ReadData<ZScore>("Alterix.Common.PCL.Data.NewBorn.HeadCircumferenceZScoresGirls.csv");
            return rows;
        }

        public override List<StandardMeasure> GetLengthStandardsBoys()
        {
            var rows = ReadData<StandardMeasure>("Alterix.Common.PCL.Data.NewBorn.LengthStandardsBoys.csv");
            return rows;
        }

        public override List<ZScore> GetLengthZScoresBoys()
        {
            var rows = ReadData<ZScore>("Alterix.Common.PCL.Data.NewBorn.LengthZScoresBoys.csv");
            return rows;
        }

        public override List<StandardMeasure> GetLengthStandardsGirls()
        {
            var rows = ReadData<StandardMeasure>("Alterix.Common.PCL.Data.NewBorn.LengthStandardsGirls.csv");
            return rows;
        }

        public override List<ZScore> GetLengthZScoresGirls()
        {
            var rows = ReadData<ZScore>("Alterix.Common.PCL.Data.NewBorn.LengthZScoresGirls.csv");
            return rows;
        }

        public override Dictionary<string, StandardParameter> GetMeasures()
        {
            // One parameter row per type, sex and week; two rows with the same Key make
            // ToDictionary throw an ArgumentException.
            var measures = ReadData<StandardParameter>("Alterix.Common.PCL.Data.NewBorn.standards_parameters.csv");
            return measures.ToDictionary(x => x.Key, x => x);
        }

        /// <summary>
        /// Inclusive first and last gestational week these newborn tables serve, 33 to 42.
        /// </summary>
        public override Tuple<int, int> GetGestationalWeekRange()
        {
            return new Tuple<int, int>(33, 42);
        }
    }
}
