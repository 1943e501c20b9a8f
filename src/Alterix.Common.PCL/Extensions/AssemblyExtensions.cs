using System.Reflection;

namespace Alterix.Common.PCL.Extensions
{
    public static class AssemblyExtensions
    {
        /// <summary>
        /// The product name of the assembly.
        /// </summary>
        public static string ProductTitle(this Assembly assembly)
        {
            return assembly.GetCustomAttribute<AssemblyProductAttribute>()?.Product;
        }

        /// <summary>
        /// The version of the assembly, e.g. "1.0.0.0".
        /// </summary>
        public static string Version(this Assembly assembly)
        {
            return assembly.GetName().Version.ToString();
        }
    }
}
