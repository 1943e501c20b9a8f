/*
 * Builds newborn reference tables on demand instead of reading them from files. Each getter passes
 * a gender and measure type to the inherited BuildCentileStandards or BuildZScoreStandards. The
 * two builders share the calculator handed to the base constructor. The alias makes ZScore mean
 * the Models type even though another imported namespace is also in scope.
 */
using Alterix.Common.PCL.Math;
using Alterix.Common.PCL.Models;
using System;
using System.Collections.Generic;
using ZScore = Alterix.Common.PCL.Models.ZScore;

namespace Alterix.Common.PCL.Readers
{
    public class VeryPretermRepository : BaseRepository
    {
        /// <summary>
        /// The calculator goes only to the base class. This class never touches it directly.
        /// </summary>
        public VeryPretermRepository(IDataCalculator calculator)
            : base(calculator)
        {
        }

        public override List<StandardMeasure> GetBirthWeightStandardsBoys()
        {
            // The boys' and girls' variants differ only in the Gender argument. Weight, head
            // circumference and length each use the same builders.
            return BuildCentileStandards(Gender.Male, MeasureType.Weight);
        }

        public override List<ZScore> GetBirthWeightZScoresBoys()
        {
            return BuildZScoreStandards(Gender.Male, MeasureType.Weight);
        }

        public override List<StandardMeasure> GetBirthWeightStandardsGirls()
        {
            return BuildCentileStandards(Gender.Female, MeasureType.Weight);
        }

        public override List<ZScore> GetBirthWeightZScoresGirls()
        {
            return BuildZScoreStandards(Gender.Female, MeasureType.Weight);
        }

        public override List<StandardMeasure> GetHeadCircumferenceStandardsBoys()
        {
            return BuildCentileStandards(Gender.Male, MeasureType.HeadCircumference);
        }

        public override List<ZScore> GetHeadCircumferenceZScoresBoys()
        {
            return BuildZScoreStandards(Gender.Male, MeasureType.HeadCircumference);
        }

        public override List<StandardMeasure> GetHeadCircumferenceStandardsGirls()
        {
            return BuildCentileStandards(Gender.Female, MeasureType.HeadCircumference);
        }

        public override List<ZScore> GetHeadCircumferenceZScoresGirls()
        {
            return BuildZScoreStandards(Gender.Female, MeasureType.HeadCircumference);
        }

        public override List<StandardMeasure> GetLengthStandardsBoys()
        {
            return BuildCentileStandards(Gender.Male, MeasureType.Length);
        }

        public override List<ZScore> GetLengthZScoresBoys()
        {
            return BuildZScoreStandards(Gender.Male, MeasureType.Length);
        }

        public override List<StandardMeasure> GetLengthStandardsGirls()
        {
            return BuildCentileStandards(Gender.Female, MeasureType.Length);
        }

        public override List<ZScore> GetLengthZScoresGirls()
        {
            return BuildZScoreStandards(Gender.Female, MeasureType.Length);
        }

        public override Tuple<int, int> GetGestationalWeekRange()
        {
            // Gives 24 to 32. PretermRepository inherits all the builders and overrides just this
            // range.
            return new Tuple<int, int>(24, 32);
        }
    }
}
