/*
 * Checks computed z scores and centiles against known reference points for newborn, preterm and
 * fetal scoring. It also checks that measures with no curve give null results and set the error
 * flag. Scoring goes through a helper that fetches the service by week, as the example program
 * does.
 */
using Alterix.Common.PCL;
using Alterix.Common.PCL.Models;
using Alterix.Common.PCL.Readers;
using Alterix.Common.PCL.Services;
using Xunit;

namespace Alterix.Tests
{
    public class ScoreTests
    {
        private readonly ServiceProvider _services = new ServiceProvider(new RepositoryProvider());

        /// <summary>
        /// The helper builds an already-valid row, splitting days into week and day; for example
        /// 196 becomes 28+0.
        /// </summary>
        private BatchResultRow Score(ApplicationType type, int days, string sex, double? weight = null, double? length = null, double? headCircumference = null)
        {
            var row = new DataRow
            {
                Id = "1", Sex = sex, GestationalAge = days, GestationalWeek = days / 7, GestationalDay = days % 7,
                Weight = weight, Length = length, HeadCircumference = headCircumference, IsValid = true
            };
            // The service is picked by week and flags, so 196 days with NewBorn|VeryPreterm falls
            // to the very preterm engine.
            return _services.GetComputeService(row.GestationalWeek, type).Compute(row);
        }

        // The published 50th and 97th centiles (the newborn at z 0 and +2) of the reference file.
        [Theory]
        [InlineData(ApplicationType.NewBorn | ApplicationType.VeryPreterm, 280, "Male", 3.38, 4.22)]
        [InlineData(ApplicationType.NewBorn | ApplicationType.VeryPreterm, 196, "Male", 1.07, 1.54)]
        [InlineData(ApplicationType.Preterm, 280, "Male", 3.43, 4.47)]
        public void Compute_ScoresWeightAtThePublishedCentiles(ApplicationType type, int days, string sex, double median, double centile97)
        {
            var atMedian = Score(type, days, sex, weight: median);
            var at97 = Score(type, days, sex, weight: centile97);

            // At the median, z must be within ±0.05 and the centile between 48 and 52.
            Assert.InRange(atMedian.WeightZScore.Value, -0.05, 0.05);
            Assert.InRange(atMedian.WeightCentile.Value, 48, 52);
            // The 97th centile lies near z 1.88, inside the 1.85–1.95 window.
            Assert.InRange(at97.WeightZScore.Value, 1.85, 1.95);
            Assert.InRange(at97.WeightCentile.Value, 96.5, 97.5);
        }

        [Fact]
        public void Compute_ScoresNewbornLengthOfAGirlAtPlusTwo()
        {
            // 231 days is week 33, the first week of the newborn range.
            var result = Score(ApplicationType.NewBorn, 231, "Female", length: 47.1);

            Assert.InRange(result.LengthZScore.Value, 1.95, 2.05);
        }

        [Fact]
        public void Compute_ScoresFetalHeadCircumferenceAtTheMedian()
        {
            // An empty sex is used because the fetal score does not depend on it; 140 days is
            // 20+0.
            var result = Score(ApplicationType.Fetal, 140, "", headCircumference: 172.5);

            Assert.InRange(result.HeadCircumferenceZScore.Value, -0.01, 0.01);
            Assert.InRange(result.HeadCircumferenceCentile.Value, 49.5, 50.5);
        }

        [Theory]
        [InlineData(ApplicationType.Fetal, 140, "Male")]
        [InlineData(ApplicationType.NewBorn, 280, "")]
        public void Compute_GivesNullWhereTheEngineHasNoCurve(ApplicationType type, int days, string sex)
        {
            // The fetal engine has no weight curve; the newborn one has no parameters for an
            // unknown sex.
            var result = Score(type, days, sex, weight: 3.0);

            // Both results stay null and the error flag marks the row rather than throwing.
            Assert.Null(result.WeightZScore);
            Assert.Null(result.WeightCentile);
            Assert.True(result.HasWeightError);
        }
    }
}
