/*
 * Contract for translations: find by id or key, create and remove, list a company's translations
 * with administration ones optionally added, build dictionaries by language or by language and
 * keys, and translate text between languages synchronously or asynchronously.
 */
using Domain.Translations;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Application.Core
{
    public interface ITranslateRepository
    {
        Task<Translation> FindById(int id);
        Task Create(Translation obj);
        void Remove(Translation obj);
        /// <summary>
        /// Takes an optional preloaded translation list, null by default.
        /// </summary>
        Task<Translation> FindByKey(string key, List<Translation> allTranslations = null);
        Task<List<Translation>> GetTranslations(Guid companyId, bool includeAdministrationTranslates = false);
        Task<Dictionary<string, string>> GetTranslationsByLanguage(Guid companyId, string language, bool includeAdministrationTranslates = false);
        Task<Dictionary<string, string>> GetTranslationsByLanguageAndKeys(Guid companyId, string language, IEnumerable<string> translationKeys);
        string Translate(string text, string sourceLanguage, string targetLanguage);
        Task<string> TranslateAsync(string text, string sourceLanguage, string targetLanguage);
    }
}
