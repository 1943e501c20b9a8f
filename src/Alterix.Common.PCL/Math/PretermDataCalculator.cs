namespace Alterix.Common.PCL.Math
{
    /// <summary>
    /// Preterm postnatal reference tables, from the engine's value at each z-score.
    /// </summary>
    public class PretermDataCalculator : DataCalculator
    {
        public PretermDataCalculator(PretermCalculatorEngine engine)
            : base(engine.ComputeValue)
        {
        }
    }
}
