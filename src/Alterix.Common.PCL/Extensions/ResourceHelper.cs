using System.Globalization;
using System.Threading;

namespace Alterix.Common.PCL.Extensions
{
    public static class ResourceHelper
    {
        /// <summary>
        /// Makes a culture, e.g. "pt-BR", the current culture and UI culture of this thread.
        /// </summary>
        public static void ChangeCulture(string culture)
        {
            var cultureInfo = new CultureInfo(culture);
            Thread.CurrentThread.CurrentCulture = cultureInfo;
            Thread.CurrentThread.CurrentUICulture = cultureInfo;
        }
    }
}
