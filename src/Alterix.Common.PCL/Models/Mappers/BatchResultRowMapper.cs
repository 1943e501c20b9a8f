/*
 * CsvHelper map for writing newborn batch results. Columns come out in the order of the Map calls.
 * Z-scores use the N4 format and centiles N2. Fetal measures and Week are not mapped, so they are
 * left out of the output.
 */
using CsvHelper.Configuration;

namespace Alterix.Common.PCL.Models.Mappers
{
    public sealed class BatchResultRowMapper : ClassMap<BatchResultRow>
    {
        public BatchResultRowMapper()
        {
            Map(m => m.Id);
            Map(m => m.Age);
            Map(m => m.Sex);
            Map(m => m.Length);
            // "N4" gives four decimals with culture-specific group separators, so output varies
            // with the writer's culture.
            Map(m => m.LengthZScore).TypeConverterOption.Format("N4");
            Map(m => m.LengthCentile).TypeConverterOption.Format("N2");
            Map(m => m.Weight);
            Map(m => m.WeightZScore).TypeConverterOption.Format("N4");
            Map(m => m.WeightCentile).TypeConverterOption.Format("N2");
            Map(m => m.HeadCircumference);
            Map(m => m.HeadCircumferenceZScore).TypeConverterOption.Format("N4");
            Map(m => m.HeadCircumferenceCentile).TypeConverterOption.Format("N2");
        }
    }
}
