/*
 * CsvHelper map that reads reference-parameter rows. The "Anthro" column fills Type, and "mu",
 * "sigma", "nu" and "tau" fill their namesakes. Type, Sex and GA together form
 * StandardParameter.Key.
 */
using CsvHelper.Configuration;

namespace Alterix.Common.PCL.Models.Mappers
{
    public sealed class StandardParameterMapper : ClassMap<StandardParameter>
    {
        public StandardParameterMapper()
        {
            Map(m => m.GestationalAge).Name("GA"); //Gestational age in weeks
            Map(m => m.Type).Name("Anthro");
            Map(m => m.Mu).Name("mu");
            Map(m => m.Sigma).Name("sigma");
            Map(m => m.Nu).Name("nu");
            Map(m => m.Tau).Name("tau");
            Map(m => m.Sex).Name("Sex");
        }
    }
}
