/*
 * One output row of a batch run. It holds the inputs and, for each measure, the value with its
 * computed z-score and centile. Gender is derived from the free-text Sex column, and per-measure
 * flags mark any missing part. HasError combines those flags so that either a complete newborn row
 * or a complete fetal row counts as usable.
 */
using System;

namespace Alterix.Common.PCL.Models
{
    public class BatchResultRow
    {
        public string Id { get; set; }
        public string Sex { get; set; }
        /// <summary>
        /// Nullable, so a blank cell in the input can be told apart from a parsed zero.
        /// </summary>
        public int? Age { get; set; }
        /// <summary>
        /// Not read by any error flag and not written by either result mapper.
        /// </summary>
        public int Week { get; set; }
        public double? Length { get; set; }
        public double? LengthZScore { get; set; }
        public double? LengthCentile { get; set; }
        public double? Weight { get; set; }
        public double? WeightZScore { get; set; }
        public double? WeightCentile { get; set; }
        public double? HeadCircumference { get; set; }
        public double? HeadCircumferenceZScore { get; set; }
        public double? HeadCircumferenceCentile { get; set; }
        public double? BiparietalDiameter { get; set; }
        public double? BiparietalDiameterZScore { get; set; }
        public double? BiparietalDiameterCentile { get; set; }
        public double? OccipitofrontalDiameter { get; set; }
        public double? OccipitofrontalDiameterZScore { get; set; }
        public double? OccipitofrontalDiameterCentile { get; set; }
        public double? AbdominalCircumference { get; set; }
        public double? AbdominalCircumferenceZScore { get; set; }
        public double? AbdominalCircumferenceCentile { get; set; }
        public double? FemurLength { get; set; }
        public double? FemurLengthZScore { get; set; }
        public double? FemurLengthCentile { get; set; }

        /// <summary>
        /// Matching ignores case, so "male" or "FEMALE" work. Any other text, including null or
        /// surrounding spaces, gives NotSet, because Equals with a null argument returns false.
        /// </summary>
        public Gender Gender
        {
            get
            {
                if ("Male".Equals(Sex, StringComparison.OrdinalIgnoreCase))
                {
                    return Gender.Male;
                }
                else if ("Female".Equals(Sex, StringComparison.OrdinalIgnoreCase))
                {
                    return Gender.Female;
                }
                return Gender.NotSet;
            }
        }

        /// <summary>
        /// Both a missing age and a zero or negative age count as errors, and this alone makes
        /// HasError true whatever the measures hold.
        /// </summary>
        public bool HasAgeError { get { return (!Age.HasValue || Age.Value <= 0); } }
        public bool HasGenderError { get { return Gender == Gender.NotSet; } }
        /// <summary>
        /// A measure is flagged if any one of its three parts is missing, so a value whose z-score
        /// or centile was not filled in still fails.
        /// </summary>
        public bool HasLengthError { get { return (!Length.HasValue || !LengthCentile.HasValue || !LengthZScore.HasValue); } }
        public bool HasWeightError { get { return (!Weight.HasValue || !WeightCentile.HasValue || !WeightZScore.HasValue); } }
        /// <summary>
        /// HeadCircumference appears in both groups of HasError, so a missing head circumference
        /// fails the newborn group and the fetal group at once.
        /// </summary>
        public bool HasHeadCircumferenceError { get { return (!HeadCircumference.HasValue || !HeadCircumferenceCentile.HasValue || !HeadCircumferenceZScore.HasValue); } }
        public bool HasBiparietalDiameterError { get { return (!BiparietalDiameter.HasValue || !BiparietalDiameterCentile.HasValue || !BiparietalDiameterZScore.HasValue); } }
        public bool HasOccipitofrontalDiameterError { get { return (!OccipitofrontalDiameter.HasValue || !OccipitofrontalDiameterCentile.HasValue || !OccipitofrontalDiameterZScore.HasValue); } }
        public bool HasAbdominalCircumferenceError { get { return (!AbdominalCircumference.HasValue || !AbdominalCircumferenceCentile.HasValue || !AbdominalCircumferenceZScore.HasValue); } }
        public bool HasFemurLengthError { get { return (!FemurLength.HasValue || !FemurLengthCentile.HasValue || !FemurLengthZScore.HasValue); } }

        /// <summary>
        /// True if the age check fails, or if both the newborn checks (sex, length, weight, head
        /// circumference) and the fetal ones (head circumference and the four scan measures) fail,
        /// so a complete newborn row and a complete fetal row both pass.
        /// </summary>
        public bool HasError { get { return HasAgeError || ((HasGenderError || HasLengthError || HasWeightError || HasHeadCircumferenceError) && (HasHeadCircumferenceError || HasBiparietalDiameterError || HasOccipitofrontalDiameterError || HasAbdominalCircumferenceError || HasFemurLengthError)); } } 
    }
}
