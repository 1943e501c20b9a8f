/*
 * CsvHelper map that reads input rows by header name, not by column position. Members it does not
 * map, such as GestationalWeek, GestationalDay and IsValid, keep their defaults after reading.
 */
using CsvHelper.Configuration;

namespace Alterix.Common.PCL.Models.Mappers
{
    public sealed class DataRowMapper : ClassMap<DataRow>
    {
        public DataRowMapper()
        {
            Map(m => m.Id).Name("Id");
            Map(m => m.Weight).Name("Weight");
            Map(m => m.Length).Name("Length");
            Map(m => m.HeadCircumference).Name("HeadCircumference");
            Map(m => m.BiparietalDiameter).Name("BiparietalDiameter");
            Map(m => m.OccipitofrontalDiameter).Name("OccipitofrontalDiameter");
            Map(m => m.AbdominalCircumference).Name("AbdominalCircumference");
            Map(m => m.FemurLength).Name("FemurLength");
            Map(m => m.Sex).Name("Sex");

            // Either header spelling fills GestationalAge, so files using "Gestational age" or
            // "GA" both load.
            Map(m => m.GestationalAge).Name("Gestational age", "GA");
        }
    }
}
