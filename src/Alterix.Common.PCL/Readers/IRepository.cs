/*
 * Declares the source of growth reference data. For each of seven measurements (birth weight,
 * length, head circumference, biparietal diameter, occipitofrontal diameter, abdominal
 * circumference and femur length) and each sex, it returns a list of standard measures and a list
 * of z-scores. It also returns a string-keyed map of standard parameters and a gestational week
 * range.
 */
using Alterix.Common.PCL.Models;
using System;
using System.Collections.Generic;

namespace Alterix.Common.PCL.Readers
{
    public interface IRepository
    {
        /// <summary>
        /// Every measurement repeats the same four-method pattern: standards, then z-scores, for
        /// boys and then for girls.
        /// </summary>
        List<StandardMeasure> GetBirthWeightStandardsBoys();
        List<ZScore> GetBirthWeightZScoresBoys();
        List<StandardMeasure> GetBirthWeightStandardsGirls();
        List<ZScore> GetBirthWeightZScoresGirls();
        List<StandardMeasure> GetLengthStandardsBoys();
        List<ZScore> GetLengthZScoresBoys();
        List<StandardMeasure> GetLengthStandardsGirls();
        List<ZScore> GetLengthZScoresGirls();
        List<StandardMeasure> GetHeadCircumferenceStandardsBoys();
        List<ZScore> GetHeadCircumferenceZScoresBoys();
        List<StandardMeasure> GetHeadCircumferenceStandardsGirls();
        List<ZScore> GetHeadCircumferenceZScoresGirls();
        List<StandardMeasure> GetBiparietalDiameterStandardsBoys();
        List<ZScore> GetBiparietalDiameterZScoresBoys();
        List<StandardMeasure> GetBiparietalDiameterStandardsGirls();
        List<ZScore> GetBiparietalDiameterZScoresGirls();
        List<StandardMeasure> GetOccipitofrontalDiameterStandardsBoys();
        List<ZScore> GetOccipitofrontalDiameterZScoresBoys();
        List<StandardMeasure> GetOccipitofrontalDiameterStandardsGirls();
        List<ZScore> GetOccipitofrontalDiameterZScoresGirls();
        List<StandardMeasure> GetAbdominalCircumferenceStandardsBoys();
        List<ZScore> GetAbdominalCircumferenceZScoresBoys();
        List<StandardMeasure> GetAbdominalCircumferenceStandardsGirls();
        List<ZScore> GetAbdominalCircumferenceZScoresGirls();
        List<StandardMeasure> GetFemurLengthStandardsBoys();
        List<ZScore> GetFemurLengthZScoresBoys();
        List<StandardMeasure> GetFemurLengthStandardsGirls();
        List<ZScore> GetFemurLengthZScoresGirls();

        /// <summary>
        /// Keys are strings, and each maps to one StandardParameter.
        /// </summary>
        Dictionary<string, StandardParameter> GetMeasures();

        /// <summary>
        /// The two ints come back as Item1 and Item2 of a Tuple, so callers read them by position.
        /// </summary>
        Tuple<int,int> GetGestationalWeekRange();
    }
}
