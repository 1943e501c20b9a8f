/*
 * One row of a z-score table, with the gestational age as "week+day" text. Age gives total days,
 * and Data returns the columns from -3 to +3 in order.
 */
using System;

namespace Alterix.Common.PCL.Models
{
    public class ZScore
    {
        public string GestationalAge { get; set; }

        public int Age
        {
            get
            {
                // Same parsing as StandardMeasure.Age: "24+6" gives 174 days. A missing '+' or
                // non-numeric text throws.
                string[] parts = GestationalAge.Split('+');
                return int.Parse(parts[0]) * 7 + int.Parse(parts[1]);
            }
        }

        public decimal Minus3 { get; set; }
        public decimal Minus2 { get; set; }
        public decimal Minus1 { get; set; }
        public decimal Zero { get; set; }
        public decimal Plus1 { get; set; }
        public decimal Plus2 { get; set; }
        public decimal Plus3 { get; set; }

        public decimal[] Data
        {
            get { return new decimal[] { Minus3, Minus2, Minus1, Zero, Plus1, Plus2, Plus3 }; }
        }
    }
}
