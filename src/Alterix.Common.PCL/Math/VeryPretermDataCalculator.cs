namespace Alterix.Common.PCL.Math
{
    /// <summary>
    /// Very preterm reference tables, from the engine's value at each z-score.
    /// </summary>
    public class VeryPretermDataCalculator : DataCalculator
    {
        public VeryPretermDataCalculator(VeryPretermCalculatorEngine engine)
            : base(engine.ComputeValue)
        {
        }
    }
}
