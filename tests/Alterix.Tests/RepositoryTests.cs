/*
 * Pins how RepositoryProvider chooses a repository from a week and application flags, and when it
 * throws. It also pins table contents: fetal row range and agreement with the engine median, very
 * preterm centile and preterm z-score rows for girls, and newborn table and parameter loading.
 */
using System;
using System.Linq;
using Alterix.Common.PCL;
using Alterix.Common.PCL.Math;
using Alterix.Common.PCL.Readers;
using Xunit;

namespace Alterix.Tests
{
    public class RepositoryTests
    {
        private readonly RepositoryProvider _provider = new RepositoryProvider();

        /// <summary>
        /// With VeryPreterm|NewBorn, week 32 goes to VeryPreterm and 33 to NewBorn; a single flag
        /// returns itself for an in-range week.
        /// </summary>
        [Theory]
        [InlineData(33, ApplicationType.VeryPreterm | ApplicationType.NewBorn, ApplicationType.NewBorn)]
        [InlineData(32, ApplicationType.VeryPreterm | ApplicationType.NewBorn, ApplicationType.VeryPreterm)]
        [InlineData(30, ApplicationType.Preterm, ApplicationType.Preterm)]
        [InlineData(40, ApplicationType.Fetal, ApplicationType.Fetal)]
        public void GetRepository_PicksByWeekAndFlags(int week, ApplicationType flags, ApplicationType expected)
        {
            Assert.Equal(expected, _provider.GetRepository(week, flags).Item1);
        }

        /// <summary>
        /// Week 23 is below and week 43 above what the combined flags allow, and week 41 is past
        /// the fetal table's 40+6.
        /// </summary>
        [Theory]
        [InlineData(23, ApplicationType.VeryPreterm | ApplicationType.NewBorn)]
        [InlineData(43, ApplicationType.VeryPreterm | ApplicationType.NewBorn)]
        [InlineData(41, ApplicationType.Fetal)]
        public void GetRepository_ThrowsForAWeekOutsideEveryAllowedRange(int week, ApplicationType flags)
        {
            Assert.Throws<InvalidOperationException>(() => _provider.GetRepository(week, flags));
        }

        [Fact]
        public void FetalTables_RunFrom14To40Plus6WithTheEngineMedianAsThe50th()
        {
            var engine = new FetalCalculatorEngine();
            // This overload takes flags only, with no week.
            var table = _provider.GetRepository(ApplicationType.Fetal).Item2.GetFemurLengthStandardsGirls();

            // 14+0 to 40+6 is 27 weeks of 7 days, so there are 189 rows.
            Assert.Equal(189, table.Count);
            Assert.Equal("14+0", table.First().GestationalAge);
            Assert.Equal("40+6", table.Last().GestationalAge);
            // Age in days over 7d gives fractional weeks, so every day's 50th is compared to six
            // decimals.
            Assert.All(table, row => Assert.Equal(engine.GetMedian(row.Age / 7d, Gender.Female, MeasureType.FemurLength), (double)row.Fiftieth, 6));
        }

        [Fact]
        public void VeryPretermCentileTable_GivesThePublishedLengthsOfAGirlAt28Weeks()
        {
            var row = _provider.GetRepository(ApplicationType.VeryPreterm).Item2.GetLengthStandardsGirls().Single(r => r.GestationalAge == "28+0");

            // Data holds the row's seven centile columns in order, rounded here to one decimal.
            Assert.Equal(new[] { 32.0m, 32.6m, 33.5m, 36.9m, 40.2m, 41.1m, 41.8m }, row.Data.Select(v => Math.Round(v, 1)));
        }

        [Fact]
        public void PretermZScoreTable_GivesThePublishedLengthsOfAGirlAt40Weeks()
        {
            var row = _provider.GetRepository(ApplicationType.Preterm).Item2.GetLengthZScoresGirls().Single(r => r.GestationalAge == "40+0");

            // Z-score rows also carry seven values in Data.
            Assert.Equal(new[] { 44.2m, 45.8m, 47.6m, 49.3m, 51.2m, 53.1m, 55.1m }, row.Data.Select(v => Math.Round(v, 1)));
        }

        [Fact]
        public void NewBornRepository_LoadsItsTablesAndParameters()
        {
            var repository = new NewBornRepository();

            // The newborn birth-weight table has 70 rows.
            Assert.Equal(70, repository.GetBirthWeightStandardsBoys().Count);
            Assert.Equal(2.63m, repository.GetBirthWeightStandardsBoys().Single(r => r.GestationalAge == "40+0").Third);
            Assert.Equal(49.3m, repository.GetLengthZScoresGirls().First().Plus3);
            // GetMeasures is keyed by measure, sex and week, as in "WeightMale40", and holds 60
            // entries.
            Assert.Equal(60, repository.GetMeasures().Count);
            Assert.Equal(3.33848, repository.GetMeasures()["WeightMale40"].Mu);
        }
    }
}
