/*
 * Provides fetal growth standards computed on demand rather than read from CSV. Each head
 * circumference, biparietal diameter, occipitofrontal diameter, abdominal circumference and femur
 * length getter passes its gender and measure type to the base class builders, which query the
 * injected calculator for every day from 14+0 to 40+6. Birth weight and length getters are not
 * overridden, so they return the base class's empty lists. Nothing is cached, so every call
 * rebuilds the whole table.
 */
using System;
using System.Collections.Generic;
using Alterix.Common.PCL.Math;
using Alterix.Common.PCL.Models;
using ZScore = Alterix.Common.PCL.Models.ZScore;

namespace Alterix.Common.PCL.Readers
{
    /// <summary>
    /// Each returned table has 189 rows, and filling it takes 7 calculator calls per row, 1,323
    /// calls in all.
    /// </summary>
    public class FetalRepository : BaseRepository
    {
        /// <summary>
        /// A null calculator is accepted and makes every overridden getter return an empty list.
        /// </summary>
        public FetalRepository(IDataCalculator calculator)
            : base(calculator)
        {
        }

        /// <summary>
        /// Male centile table; each Girls variant differs only in passing Gender.Female.
        /// </summary>
        public override List<StandardMeasure> GetHeadCircumferenceStandardsBoys()
        {
            return BuildCentileStandards(Gender.Male, MeasureType.HeadCircumference);
        }
        /// <summary>
        /// Z-score counterpart of the table above, with the same 189 gestational-age labels in the
        /// same order, so rows of the two lists line up by index.
        /// </summary>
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


        public override List<StandardMeasure> GetBiparietalDiameterStandardsBoys()
        {
            return BuildCentileStandards(Gender.Male, MeasureType.BiparietalDiameter);
        }
        public override List<ZScore> GetBiparietalDiameterZScoresBoys()
        {
            return BuildZScoreStandards(Gender.Male, MeasureType.BiparietalDiameter);
        }

        public override List<StandardMeasure> GetBiparietalDiameterStandardsGirls()
        {
            return BuildCentileStandards(Gender.Female, MeasureType.BiparietalDiameter);
        }

        public override List<ZScore> GetBiparietalDiameterZScoresGirls()
        {
            return BuildZScoreStandards(Gender.Female, MeasureType.BiparietalDiameter);
        }


        public override List<StandardMeasure> GetOccipitofrontalDiameterStandardsBoys()
        {
            return BuildCentileStandards(Gender.Male, MeasureType.OccipitofrontalDiameter);
        }
        public override List<ZScore> GetOccipitofrontalDiameterZScoresBoys()
        {
            return BuildZScoreStandards(Gender.Male, MeasureType.OccipitofrontalDiameter);
        }

        public override List<StandardMeasure> GetOccipitofrontalDiameterStandardsGirls()
        {
            return BuildCentileStandards(Gender.Female, MeasureType.OccipitofrontalDiameter);
        }

        public override List<ZScore> GetOccipitofrontalDiameterZScoresGirls()
        {
            return BuildZScoreStandards(Gender.Female, MeasureType.OccipitofrontalDiameter);
        }


        public override List<StandardMeasure> GetAbdominalCircumferenceStandardsBoys()
        {
            return BuildCentileStandards(Gender.Male, MeasureType.AbdominalCircumference);
        }
        public override List<ZScore> GetAbdominalCircumferenceZScoresBoys()
        {
            return BuildZScoreStandards(Gender.Male, MeasureType.AbdominalCircumference);
        }

        public override List<StandardMeasure> GetAbdominalCircumferenceStandardsGirls()
        {
            return BuildCentileStandards(Gender.Female, MeasureType.AbdominalCircumference);
        }

        public override List<ZScore> GetAbdominalCircumferenceZScoresGirls()
        {
            return BuildZScoreStandards(Gender.Female, MeasureType.AbdominalCircumference);
        }


        public override List<StandardMeasure> GetFemurLengthStandardsBoys()
        {
            return BuildCentileStandards(Gender.Male, MeasureType.FemurLength);
        }
        public override List<ZScore> GetFemurLengthZScoresBoys()
        {
            return BuildZScoreStandards(Gender.Male, MeasureType.FemurLength);
        }

        public override List<StandardMeasure> GetFemurLengthStandardsGirls()
        {
            return BuildCentileStandards(Gender.Female, MeasureType.FemurLength);
        }

        public override List<ZScore> GetFemurLengthZScoresGirls()
        {
            return BuildZScoreStandards(Gender.Female, MeasureType.FemurLength);
        }

        /// <summary>
        /// Weeks 14 to 40 inclusive; the builders add day rows after week 40, so tables end at
        /// 40+6, while RepositoryProvider maps only whole weeks 14 to 40 to this repository.
        /// </summary>
        public override Tuple<int, int> GetGestationalWeekRange()
        {
            return new Tuple<int, int>(14, 40);
        }
    }
}
