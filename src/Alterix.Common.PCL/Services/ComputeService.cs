/*
 * Turns one imported data row into a result row that pairs each raw measurement with its z-score
 * and centile. Compute sends each of the seven measurements through GetMeasureValues, which asks
 * the injected score calculator for both values. It then copies the row's identity, age, sex and
 * raw measurements next to the computed pairs. The calculator is the only state and is fixed at
 * construction, so which engine is used is decided by whoever builds the service.
 */
using System;
using Alterix.Common.PCL.Math;
using Alterix.Common.PCL.Models;

namespace Alterix.Common.PCL.Services
{
    /// <summary>Compute measurement values</summary>
    public class ComputeService : IComputeService
    {
        /// <summary>
        /// Shared by every GetMeasureValues call; each measurement is scored by this one
        /// calculator, which receives the measure type to tell them apart.
        /// </summary>
        private readonly IScoreCalculator _scoreCalculator;

        /// <summary>
        /// Computes score values
        /// </summary>
        /// <param name="scoreCalculator">Math engine that computes values</param>
        public ComputeService(IScoreCalculator scoreCalculator)
        {
            // The calculator is stored as given, with no null check here.
            _scoreCalculator = scoreCalculator;
        }

        /// <summary>
        /// Computes score values
        /// </summary>
        /// <param name="row">Item data to convert</param>
        /// <returns>The result of computation</returns>
        public BatchResultRow Compute(DataRow row)
        {
            // Compute values for each measurement
            var lengthValues = GetMeasureValues(MeasureType.Length, row.Length, row);
            // Each call returns a pair in which Item1 is the z-score and Item2 is the centile, and
            // the initializer below maps them in that order.
            var weightValues = GetMeasureValues(MeasureType.Weight, row.Weight, row);
            var headCircumferenceValues = GetMeasureValues(MeasureType.HeadCircumference, row.HeadCircumference, row);
            var biparietalDiameterValues = GetMeasureValues(MeasureType.BiparietalDiameter, row.BiparietalDiameter, row);
            var occipitofrontalDiameterValues = GetMeasureValues(MeasureType.OccipitofrontalDiameter,
                row.OccipitofrontalDiameter, row);
            var abdominalCircumferenceValues = GetMeasureValues(MeasureType.AbdominalCircumference,
                row.AbdominalCircumference, row);
            var femurLengthValues = GetMeasureValues(MeasureType.FemurLength, row.FemurLength, row);

            // Set computation results to a batch row
            var result = new BatchResultRow
            {
                Id = row.Id,
                Age = row.GestationalAge,
                Week = row.GestationalWeek,
                Sex = row.Sex,
                Length = row.Length,
                LengthZScore = lengthValues.Item1,
                LengthCentile = lengthValues.Item2,
                Weight = row.Weight,
                WeightZScore = weightValues.Item1,
                WeightCentile = weightValues.Item2,
                HeadCircumference = row.HeadCircumference,
                HeadCircumferenceZScore = headCircumferenceValues.Item1,
                HeadCircumferenceCentile = headCircumferenceValues.Item2,
                BiparietalDiameter = row.BiparietalDiameter,
                BiparietalDiameterZScore = biparietalDiameterValues.Item1,
                BiparietalDiameterCentile = biparietalDiameterValues.Item2,
                OccipitofrontalDiameter = row.OccipitofrontalDiameter,
                OccipitofrontalDiameterZScore = occipitofrontalDiameterValues.Item1,
                OccipitofrontalDiameterCentile = occipitofrontalDiameterValues.Item2,
                AbdominalCircumference = row.AbdominalCircumference,
                AbdominalCircumferenceZScore = abdominalCircumferenceValues.Item1,
                AbdominalCircumferenceCentile = abdominalCircumferenceValues.Item2,
                FemurLength = row.FemurLength,
                FemurLengthZScore = femurLengthValues.Item1,
                FemurLengthCentile = femurLengthValues.Item2
            };

            // Missing measurements keep null raw values and null scores in the result, so a row
            // with only Weight yields scores for weight alone.
            return result;
        }

        /// <summary>
        /// Item1 holds the z-score and Item2 holds the centile; both are null together or both come
        /// from the calculator.
        /// </summary>
        private Tuple<double?, double?> GetMeasureValues(MeasureType measure, double? value, DataRow row)
        {
            // A missing measurement skips the calculator entirely rather than passing a
            // placeholder value to it.
            if (!value.HasValue)
            {
                return new Tuple<double?, double?>(null, null);
            }
            // Scoring uses GestationalAgeInWeeks and Gender from the row, not the GestationalAge
            // and Sex fields that are copied into the result.
            var zScore = _scoreCalculator.ComputeZScore(value.Value, row.GestationalAgeInWeeks, row.Gender, measure);
            var centile = _scoreCalculator.ComputeCentile(value.Value, row.GestationalAgeInWeeks, row.Gender, measure);

            return new Tuple<double?, double?>(zScore, centile);
        }
    }
}
