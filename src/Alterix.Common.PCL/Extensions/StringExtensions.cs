using System.Globalization;
using Alterix.Common.PCL.Resources;

namespace Alterix.Common.PCL.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// The Messages text for a key in the current UI culture.
        /// </summary>
        public static string GetTranslation(this string key)
        {
            return Messages.ResourceManager.GetString(key, CultureInfo.CurrentUICulture);
        }
    }
}
