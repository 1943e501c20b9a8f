/*
 * Holds optional integer birth weight, head circumference and length values.
 */
using System;

namespace Alterix.Common.PCL
{
    [Obsolete]
    public class Score
    {
        public int? BirthWeight { get; set; }
        public int? HeadCircumference { get; set; }
        public int? Length { get; set; }
    }
}
