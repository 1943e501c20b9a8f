/*
 * Keeps the chosen language in one field and answers every query from it. The field starts as the
 * first active entry of the base class's list. Lookups by id or code search that same list.
 */
using System.Linq;
using Alterix.Common.PCL.Models;

namespace Alterix.Common.PCL.Services
{
    /// <summary>
    /// Keeps the current language in memory; English until another is set.
    /// </summary>
    public class LanguageService : BaseLanguageService
    {
        private LanguageModel _currentLanguage;

        public LanguageService()
        {
            // LINQ First throws InvalidOperationException if no language is active.
            _currentLanguage = GetLanguageList().First(l => l.IsActive);
        }

        public override LanguageModel SetCurrentLanguage(int id)
        {
            // An unknown id makes First throw before the assignment, so the previous language
            // stays current.
            _currentLanguage = GetLanguageList().First(l => l.Id == id);
            return _currentLanguage;
        }

        public override int GetCurrentLanguageId()
        {
            return _currentLanguage.Id;
        }

        public override LanguageModel GetCurrentLanguage()
        {
            return _currentLanguage;
        }

        public override LanguageModel GetLanguage(string code)
        {
            // An unknown code returns null instead of throwing.
            return GetLanguageList().FirstOrDefault(l => l.Code == code);
        }
    }
}
