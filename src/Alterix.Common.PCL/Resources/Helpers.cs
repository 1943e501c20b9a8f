using System.Diagnostics.CodeAnalysis;
using System.Resources;

namespace Alterix.Common.PCL.Resources
{
    /// <summary>
    /// Provides access to localized resource instances
    /// </summary>
    public class Helpers
    {

        /// <summary>
        /// Returns an instance of the Resource that will load resources based on the users culture setting. Used
        /// for XAML databinding.
        /// </summary>
        public static Messages CreateNewResourceInstance()
        {
            // Each call returns a new instance, so the caller decides how long it lives and which
            // culture it is bound to.
            return new Messages();
        }
    }
}
