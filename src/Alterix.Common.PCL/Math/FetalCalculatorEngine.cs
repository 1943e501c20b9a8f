/*
 * Turns a fetal measurement and gestational age into a z-score and a centile. GetMedian and
 * GetStandardDeviation each give the reference curve for one measure type as a closed-form
 * function of ga. ComputeZScore places the value against those two curves, and ComputeCentile maps
 * that z-score through the standard normal distribution. The gender argument is passed along
 * everywhere but neither curve reads it. No state is kept, so calls can come in any order.
 */
using Alterix.Common.PCL.Models;
using MathNet.Numerics.Distributions;
using System;

namespace Alterix.Common.PCL.Math
{
    public class FetalCalculatorEngine : ICalculatorEngine
    {
        /// <summary>
        /// The median
        /// </summary>
        public double GetMedian(double ga, Gender gender, MeasureType type)
        {
            // Each case is a fixed polynomial in ga, some with ga²·ln(ga) terms. Worked example
            // for HeadCircumference at ga = 20: -28.2849 + 1.69267·400 - 0.397485·400·ln 20 ≈
            // -28.28 + 677.07 - 476.30 ≈ 172.48. A type without a case, such as Weight or Length,
            // falls through to 0.
            switch (type)
            {
                case MeasureType.HeadCircumference:
                    return -28.2849 + 1.69267 * System.Math.Pow(ga, 2.0) - 0.397485 * System.Math.Pow(ga, 2.0) * System.Math.Log(ga);
                case MeasureType.BiparietalDiameter:
                    return 5.60878 + 0.158369 * System.Math.Pow(ga, 2.0) - 0.00256379 * System.Math.Pow(ga, 3.0);
                case MeasureType.OccipitofrontalDiameter:
                    return -12.4097 + 0.626342 * System.Math.Pow(ga, 2.0) - 0.148075 * System.Math.Pow(ga, 2.0) * System.Math.Log(ga);
                case MeasureType.AbdominalCircumference:
                    return -81.3243 + 11.6772 * ga - 0.000561865 * System.Math.Pow(ga, 3.0);
                case MeasureType.FemurLength:
                    return -39.9616 + 4.32298 * ga - 0.0380156 * System.Math.Pow(ga, 2.0);
                default:
                    return 0;
            }
        }

        /// <summary>
        /// The standard deviation
        /// </summary>
        public double GetStandardDeviation(double ga, Gender gender, MeasureType type)
        {
            // The BiparietalDiameter, OccipitofrontalDiameter and FemurLength cases are wrapped in
            // Exp, so they stay positive for any positive ga. The HeadCircumference and
            // AbdominalCircumference cases are plain sums and carry no such bound. The log terms
            // need ga > 0.
            switch (type)
            {
                case MeasureType.HeadCircumference:
                    return 1.98735 + 0.0136772 * System.Math.Pow(ga, 3.0) - 0.00726264 *
                        System.Math.Pow(ga, 3.0) * System.Math.Log(ga) + 0.000976253 * System.Math.Pow(ga, 3.0) * System.Math.Pow(System.Math.Log(ga), 2.0);
                case MeasureType.BiparietalDiameter:
                    return System.Math.Exp(0.101242 + 0.00150557 * System.Math.Pow(ga, 3.0) - 0.000771535 * System.Math.Pow(ga, 3.0) *
                        System.Math.Log(ga) + 9.99638e-05 * System.Math.Pow(ga, 3.0) * System.Math.Pow(System.Math.Log(ga), 2.0));
                case MeasureType.OccipitofrontalDiameter:
                    return System.Math.Exp(-0.880034 + 0.0631165 * System.Math.Pow(ga, 2.0) - 0.0317136 *
                        System.Math.Pow(ga, 2.0) * System.Math.Log(ga) + 0.00408302 * System.Math.Pow(ga, 2.0) * System.Math.Pow(System.Math.Log(ga), 2.0));
                case MeasureType.AbdominalCircumference:
                    return -4.36302 + 0.121445 * System.Math.Pow(ga, 2.0) - 0.0130256 * System.Math.Pow(ga, 3.0) + 0.00282143 *
                        System.Math.Pow(ga, 3.0) * System.Math.Log(ga);
                case MeasureType.FemurLength:
                    return System.Math.Exp(0.605843 - 42.0014 * System.Math.Pow(ga, -2.0) + 9.17972e-06 * System.Math.Pow(ga, 3.0));
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Standard z-score: (value - median) / SD. Both curves are re-evaluated on every call. A
        /// value equal to the median gives 0.
        /// </summary>
        public double ComputeZScore(double value, double ga, Gender gender, MeasureType type)
        {            
            return (value - GetMedian(ga, gender, type)) / GetStandardDeviation(ga, gender, type);            
        }

        public double ComputeCentile(double value, double ga, Gender gender, MeasureType type)
        {
            // The centile is built on this z-score, so any change to the curves moves both outputs
            // together.
            double z = ComputeZScore(value, ga, gender, type);
            // Normal.CDF(mean 0, sd 1, z) scaled to a percentage. For example, z = 0 gives 50 and
            // z = 1 gives about 84.13. The result is a fraction of 100, not rounded.
            return Normal.CDF(0, 1, z) * 100;
        }
    }
}
