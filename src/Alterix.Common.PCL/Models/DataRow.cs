/*
 * One input row as read from CSV. It holds raw measures, the Sex text and gestational age fields.
 * Gender and fractional weeks are derived on read. IsValid is a plain flag that callers set.
 */
using System;

namespace Alterix.Common.PCL.Models
{
    public class DataRow
    {
        public string Id { get; set; }
        public string Sex { get; set; }
        public int GestationalAge { get; set; }
        public int GestationalWeek { get; set; }
        public int GestationalDay { get; set; }
        public double? Weight { get; set; }
        public double? Length { get; set; }
        public double? HeadCircumference { get; set; }
        public double? BiparietalDiameter { get; set; }
        public double? OccipitofrontalDiameter { get; set; }
        public double? AbdominalCircumference { get; set; }
        public double? FemurLength { get; set; }

        public Gender Gender
        {
            get
            {
                // Same ordinal, case-insensitive matching as BatchResultRow. Unrecognised or null
                // Sex gives NotSet.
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
        /// Dividing by 7d keeps the day fraction. Example: week 30, day 3 gives 213 / 7 ≈ 30.43,
        /// where integer division would give 30. GestationalAge is not used here.
        /// </summary>
        public double GestationalAgeInWeeks { get { return (GestationalWeek * 7 + GestationalDay) / 7d; } }

        public bool IsValid { get; set; }
    }
}
