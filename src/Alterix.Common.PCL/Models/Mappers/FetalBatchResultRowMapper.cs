/*
 * CsvHelper map for writing fetal batch results from the same BatchResultRow type. It writes Id
 * and Age, then a value, z-score (N4) and centile (N2) triple for each fetal measure, in call
 * order. Sex, Length and Weight are not mapped, so they are absent from this output. Reordering
 * the Map calls reorders the columns.
 */
using CsvHelper.Configuration;

namespace Alterix.Common.PCL.Models.Mappers
{
    public sealed class FetalBatchResultRowMapper : ClassMap<BatchResultRow>
    {
        public FetalBatchResultRowMapper()
        {
            Map(m => m.Id);
            Map(m => m.Age);
            // Head circumference is the one measure written by both this map and the newborn one.
            Map(m => m.HeadCircumference);
            Map(m => m.HeadCircumferenceZScore).TypeConverterOption.Format("N4");
            Map(m => m.HeadCircumferenceCentile).TypeConverterOption.Format("N2");
            Map(m => m.BiparietalDiameter);
            Map(m => m.BiparietalDiameterZScore).TypeConverterOption.Format("N4");
            Map(m => m.BiparietalDiameterCentile).TypeConverterOption.Format("N2");
            Map(m => m.OccipitofrontalDiameter);
            Map(m => m.OccipitofrontalDiameterZScore).TypeConverterOption.Format("N4");
            Map(m => m.OccipitofrontalDiameterCentile).TypeConverterOption.Format("N2");
            Map(m => m.AbdominalCircumference);
            Map(m => m.AbdominalCircumferenceZScore).TypeConverterOption.Format("N4");
            Map(m => m.AbdominalCircumferenceCentile).TypeConverterOption.Format("N2");
            Map(m => m.FemurLength);
            Map(m => m.FemurLengthZScore).TypeConverterOption.Format("N4");
            Map(m => m.FemurLengthCentile).TypeConverterOption.Format("N2");
        }
    }
}
