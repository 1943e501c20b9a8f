/*
 * Checks the order, ids and active flag of the built-in language list. It also checks that
 * GetTranslation follows the culture set by ResourceHelper.ChangeCulture. The second test changes
 * thread cultures and restores both in finally, so later tests on the same thread do not run in
 * pt-BR.
 */
using System.Globalization;
using System.Linq;
using System.Threading;
using Alterix.Common.PCL.Extensions;
using Alterix.Common.PCL.Services;
using Xunit;

namespace Alterix.Tests
{
    public class LanguageTests
    {
        [Fact]
        public void GetLanguageList_ListsTheThreeLanguagesWithEnglishActive()
        {
            var languages = new LanguageService().GetLanguageList();

            // The order and ids are pinned: en-US 1, pt-BR 2, es-ES 3.
            Assert.Equal(new[] { "en-US", "pt-BR", "es-ES" }, languages.Select(l => l.Culture));
            Assert.Equal(new[] { 1, 2, 3 }, languages.Select(l => l.Id));
            Assert.Equal("English", languages.Single(l => l.IsActive).Name);
        }

        [Fact]
        public void GetTranslation_FollowsChangeCulture()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            var uiCulture = Thread.CurrentThread.CurrentUICulture;
            // Both cultures are saved because translation and formatting can read either one.
            try
            {
                ResourceHelper.ChangeCulture("en-US");
                Assert.Equal("Weight (kg)", "MANUAL_ENTRY_WEIGHT_GRAPH".GetTranslation());

                ResourceHelper.ChangeCulture("pt-BR");
                // This shows that ChangeCulture sets the thread's CurrentCulture as well as the
                // lookup culture.
                Assert.Equal("pt-BR", CultureInfo.CurrentCulture.Name);
                Assert.Equal("Peso (kg)", "MANUAL_ENTRY_WEIGHT_GRAPH".GetTranslation());
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = uiCulture;
            }
        }
    }
}
