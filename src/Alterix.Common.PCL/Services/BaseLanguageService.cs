/*
 * Supplies the language options for the application: subclasses must implement how the current
 * language is read, changed and looked up by code, while GetLanguageList returns a built-in set of
 * three languages that a subclass may override.
 */
using System.Collections.Generic;
using Alterix.Common.PCL.Models;

namespace Alterix.Common.PCL.Services
{
    public abstract class BaseLanguageService : ILanguageService
    {
        public abstract LanguageModel SetCurrentLanguage(int id);
        public abstract int GetCurrentLanguageId();
        public abstract LanguageModel GetCurrentLanguage();
        public abstract LanguageModel GetLanguage(string code);
        public virtual IList<LanguageModel> GetLanguageList()
        {
            // The post-incremented counter gives the entries ids 1, 2 and 3 in list order, so
            // English is id 1; English is the only entry marked active.
            var counter = 1;

            return new List<LanguageModel>
            {
                new LanguageModel() { Id = counter++, Name = "English", Culture = "en-US", IsActive = true, Code = "en"},
                new LanguageModel() { Id = counter++, Name = "Português", Culture = "pt-BR", Code = "pt"  },
                new LanguageModel() { Id = counter++, Name = "Español", Culture = "es-ES", Code = "es" }
            };
        }
    }
}
