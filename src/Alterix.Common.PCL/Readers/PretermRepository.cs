/*
 * Reuses every calculated table from VeryPretermRepository and changes only the reported week
 * range, to 27 through 64.
 */
using Alterix.Common.PCL.Math;
using System;

namespace Alterix.Common.PCL.Readers
{
    public class PretermRepository : VeryPretermRepository
    {
        public PretermRepository(IDataCalculator calculator)
            : base(calculator)
        {
        }

        public override Tuple<int, int> GetGestationalWeekRange()
        {
            return new Tuple<int, int>(27, 64);
        }
    }
}
