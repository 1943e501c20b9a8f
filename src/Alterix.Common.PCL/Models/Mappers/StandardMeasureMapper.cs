/*
 * CsvHelper map that reads a centile table row by its header text. The gestational age stays a
 * string, which StandardMeasure.Age parses later. The seven centile columns fill decimal
 * properties.
 */
using CsvHelper.Configuration;

namespace Alterix.Common.PCL.Models.Mappers
{
    public sealed class StandardMeasureMapper : ClassMap<StandardMeasure>
    {
        public StandardMeasureMapper()
        {
            Map(m => m.GestationalAge).Name("Gestational age");
            Map(m => m.Third).Name("3rd");
            Map(m => m.Fifth).Name("5th");
            Map(m => m.Tenth).Name("10th");
            Map(m => m.Fiftieth).Name("50th");
            Map(m => m.Ninetieth).Name("90th");
            Map(m => m.NinetyFifth).Name("95th");
            Map(m => m.NinetySeventh).Name("97th");
        }
    }
}
