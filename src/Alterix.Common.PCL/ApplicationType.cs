using System;

namespace Alterix.Common.PCL
{
    /// <summary>
    /// The data sets are separate bits, so a value may allow several of them; the app kinds are
    /// values of their own.
    /// </summary>
    [Flags]
    public enum ApplicationType
    {
        NewBorn = 1,
        Fetal = 2,
        VeryPreterm = 4,
        Preterm = 8,
        TwentyScan = 16,
        EighteenPlus = 32,
        iFCMApp = 64,
        iGrow = 128,
        iNewborn = 256,

        /// <summary>
        /// The fetal data set under another name.
        /// </summary>
        Reference = Fetal,

        /// <summary>
        /// The newborn data set under another name.
        /// </summary>
        Newborn = NewBorn
    }
}
