/*
 * One row of a centile table, with the gestational age held as "week+day" text. Age converts that
 * text to total days, and Data exposes the seven centiles as an array from lowest to highest.
 */
using System;

namespace Alterix.Common.PCL.Models
{
    public class StandardMeasure
    {
        public string GestationalAge { get; set; }

        public int Age
        {
            get
            {
                // Example: "40+3" gives 40·7 + 3 = 283. Text without a '+' throws
                // IndexOutOfRangeException, and non-numeric parts throw FormatException.
                string[] parts = GestationalAge.Split('+');
                return int.Parse(parts[0]) * 7 + int.Parse(parts[1]);
            }
        }

        public decimal Third { get; set; }
        public decimal Fifth { get; set; }
        public decimal Tenth { get; set; }
        public decimal Fiftieth { get; set; }
        public decimal Ninetieth { get; set; }
        public decimal NinetyFifth { get; set; }
        public decimal NinetySeventh { get; set; }

        public decimal[] Data
        {
            // A new array is built on every read, so changing it does not touch the properties.
            get { return new decimal[] { Third, Fifth, Tenth, Fiftieth, Ninetieth, NinetyFifth, NinetySeventh }; }
        }
    }
}
