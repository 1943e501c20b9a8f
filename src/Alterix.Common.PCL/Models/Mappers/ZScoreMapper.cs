/*
 * CsvHelper map that reads a z-score table row. Headers "-3" through "3" fill the seven decimal
 * columns, and gestational age is kept as text.
 */
using CsvHelper.Configuration;

namespace Alterix.Common.PCL.Models.Mappers
{
    public sealed class ZScoreMapper : ClassMap<ZScore>
    {
        public ZScoreMapper()
        {
            Map(m => m.GestationalAge).Name("Gestational age");
            Map(m => m.Minus3).Name("-3");
            Map(m => m.Minus2).Name("-2");
            Map(m => m.Minus1).Name("-1");
            Map(m => m.Zero).Name("0");
            Map(m => m.Plus1).Name("1");
            Map(m => m.Plus2).Name("2");
            Map(m => m.Plus3).Name("3");
        }
    }
}
