/*
 * Lists languages, keeps a current language that is set by integer id and read back as an id or a
 * model, and finds languages by code.
 */
using Alterix.Common.PCL.Models;
using System.Collections.Generic;

namespace Alterix.Common.PCL.Services
{
    public interface ILanguageService
    {
        IList<LanguageModel> GetLanguageList();
        LanguageModel SetCurrentLanguage(int id);

        int GetCurrentLanguageId();

        LanguageModel GetCurrentLanguage();

        LanguageModel GetLanguage(string code);
    }
}
