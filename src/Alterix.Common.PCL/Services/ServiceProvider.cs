/*
 * Chooses the score-calculation engine for a gestational week and application type, and wraps it
 * in a new ComputeService. The repository provider decides the actual type, and its second value
 * is passed on only to the newborn engine.
 */
using System;
using Alterix.Common.PCL.Math;
using Alterix.Common.PCL.Readers;

namespace Alterix.Common.PCL.Services
{
    public class ServiceProvider : IServiceProvider
    {
        private readonly IRepositoryProvider _repositories;

        public ServiceProvider(IRepositoryProvider repositories)
        {
            _repositories = repositories;
        }

        /// <summary>
        /// The default argument combines the VeryPreterm and NewBorn flags; the repository provider
        /// resolves this to one concrete type, and its result alone decides the engine.
        /// </summary>
        public IComputeService GetComputeService(int weekNumber, ApplicationType type = ApplicationType.VeryPreterm | ApplicationType.NewBorn)
        {
            var reposAndType = _repositories.GetRepository(weekNumber, type);
            switch (reposAndType.Item1)
            {
                case ApplicationType.Fetal:
                    return new ComputeService(new ScoreCalculator(new FetalCalculatorEngine()));
                case ApplicationType.VeryPreterm:
                    return new ComputeService(new ScoreCalculator(new VeryPretermCalculatorEngine()));
                case ApplicationType.Preterm:
                    return new ComputeService(new ScoreCalculator(new PretermCalculatorEngine()));
                case ApplicationType.NewBorn:
                    // Only the newborn engine is built from the repository data that GetRepository
                    // returns, and each call creates new engine and service instances.
                    return new ComputeService(new ScoreCalculator(new NewBornCalculatorEngine(reposAndType.Item2)));
                default:
                    // Any resolved type other than the four listed, including a combined flag
                    // value, ends up here.
                    throw new ArgumentException("Unknown application type");
            }
        }
    }
}
