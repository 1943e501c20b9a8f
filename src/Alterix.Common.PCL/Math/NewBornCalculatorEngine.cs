using System.Collections.Generic;
using Alterix.Common.PCL.Models;
using Alterix.Common.PCL.Readers;
using MathNet.Numerics.Distributions;

namespace Alterix.Common.PCL.Math
{
    /// <summary>
    /// Term and late-preterm newborns: a skew t type 3 distribution whose parameters the
    /// repository gives per measure, sex and completed week. Without a matching row there is no
    /// score (NaN).
    /// </summary>
    public class NewBornCalculatorEngine : ICalculatorEngine
    {
        private readonly Dictionary<string, StandardParameter> _parameters;

        public NewBornCalculatorEngine(IRepository repository)
        {
            _parameters = repository.GetMeasures();
        }

        public double ComputeZScore(double value, double ga, Gender gender, MeasureType type)
        {
            return Normal.InvCDF(0, 1, ComputeCentile(value, ga, gender, type) / 100);
        }

        public double ComputeCentile(double value, double ga, Gender gender, MeasureType type)
        {
            // Same key as StandardParameter.Key, e.g. "WeightMale40".
            StandardParameter p;
            if (!_parameters.TryGetValue(string.Format("{0}{1}{2}", type, gender, (int)System.Math.Floor(ga)), out p))
            {
                return double.NaN;
            }

            var z = (value - p.Mu) / p.Sigma;
            var nu2 = p.Nu * p.Nu;
            var probability = value < p.Mu
                ? 2 / (1 + nu2) * StudentT.CDF(0, 1, p.Tau, p.Nu * z)
                : 1 / (1 + nu2) * (1 + 2 * nu2 * (StudentT.CDF(0, 1, p.Tau, z / p.Nu) - 0.5));

            return probability * 100;
        }
    }
}
