/*
 * Holds one repository per ApplicationType and chooses among them by flag membership and week
 * coverage, returning the chosen key together with its repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alterix.Common.PCL.Math;

namespace Alterix.Common.PCL.Readers
{
    public class RepositoryProvider : IRepositoryProvider
    {
        private readonly Dictionary<ApplicationType, IRepository> _readers;

        public RepositoryProvider()
        {
            _readers = new Dictionary<ApplicationType, IRepository>()
            {
                { ApplicationType.NewBorn, new NewBornRepository() },
                { ApplicationType.Fetal, new FetalRepository(new FetalDataCalculator(new FetalCalculatorEngine())) },
                { ApplicationType.VeryPreterm, new VeryPretermRepository(new VeryPretermDataCalculator(new VeryPretermCalculatorEngine())) },
                { ApplicationType.Preterm, new PretermRepository(new PretermDataCalculator(new PretermCalculatorEngine())) }
            };
        }

        /// <summary>
        /// Takes the first entry, in enumeration order, whose key's bits are all set in type; First
        /// throws InvalidOperationException when none match.
        /// </summary>
        public Tuple<ApplicationType, IRepository> GetRepository(ApplicationType type)
        {
            var pair = _readers.Where(r => type.HasFlag(r.Key)).First();
            return new Tuple<ApplicationType, IRepository>(pair.Key, pair.Value);
        }

        /// <summary>
        /// Also requires weekNumber to lie in the repository's inclusive range; with the default
        /// flags only the VeryPreterm and NewBorn entries are considered.
        /// </summary>
        public Tuple<ApplicationType, IRepository> GetRepository(int weekNumber, ApplicationType type = ApplicationType.VeryPreterm | ApplicationType.NewBorn)
        {
            var pair = _readers.Where(r => type.HasFlag(r.Key) && (r.Value.GetGestationalWeekRange().Item1 <= weekNumber && r.Value.GetGestationalWeekRange().Item2 >= weekNumber)).First();
            return new Tuple<ApplicationType, IRepository>(pair.Key, pair.Value);
        }

        /// <summary>
        /// Smallest start and largest end over the matching repositories; Min throws
        /// InvalidOperationException if no key matches.
        /// </summary>
        public Tuple<int, int> GetGestationalWeekRange(ApplicationType type = ApplicationType.VeryPreterm | ApplicationType.NewBorn)
        {
            var range = _readers.Where(r => type.HasFlag(r.Key));
            int min = range.Min(r => r.Value.GetGestationalWeekRange().Item1);
            int max = range.Max(r => r.Value.GetGestationalWeekRange().Item2);

            return new Tuple<int, int>(min, max);
        }
    }
}
