/*
 * Reads and writes Translation rows through the application DbContext and forwards free-text
 * translation to a provider chosen once by the injected factory. Lookups merge two sources:
 * entries owned by the requested company and shared defaults owned by the administration company.
 * When both define the same key, the company's own entry wins. The dictionary-producing methods
 * first check the company's per-language switch, then build both queries and pass them to
 * ExecuteTranslationQueries, which projects one language column and merges the results. Create and
 * Remove only change the context's tracked state; nothing is saved here.
 */
using Application.Abstractions;
using Application.Core;
using Domain.Translations;
using lanreRex.Translate;
using Microsoft.EntityFrameworkCore;

namespace Infrastructure.Translate;

internal sealed class TranslateRepository : ITranslateRepository
{
    private readonly IAppDbContext _context;
    private readonly ITranslationProvider _translationProvider;

    public TranslateRepository(IAppDbContext context, ITranslationProviderFactory translationProviderFactory)
    {
        _context = context;
        // The provider is fixed for the lifetime of this repository, so a factory that would later
        // return a different provider has no effect on an existing instance.
        _translationProvider = translationProviderFactory.GetProvider();
    }

    public async Task<string> TranslateAsync(string text, string sourceLanguage, string targetLanguage)
    {
        return await _translationProvider.TranslateAsync(text, targetLanguage, sourceLanguage);
    }

    public string Translate(string text, string sourceLanguage, string targetLanguage)
    {
        // Blocks the calling thread until the provider's task finishes; GetAwaiter().GetResult()
        // rethrows the task's exception directly rather than wrapped in an AggregateException.
        return _translationProvider.TranslateAsync(text, targetLanguage, sourceLanguage).GetAwaiter()
            .GetResult();
    }

    public async Task<Translation> FindByKey(string key, List<Translation> allTranslations = null)
    {
        // Matching is against NormalizedKey, so the key is upper-cased first; a null key throws
        // here before any lookup happens.
        key = key.ToUpper();

        // A preloaded list lets callers that look up many keys avoid one database query per key;
        // the list is searched in memory and null is returned when nothing matches.
        if (allTranslations is not null)
        {
            return allTranslations.FirstOrDefault(c => c.NormalizedKey == key);
        }

        return await _context.Translations.FirstOrDefaultAsync(c => c.NormalizedKey == key);
    }

    public async Task<Translation> FindById(int id)
    {
        // FindAsync returns an entity the context already tracks without querying, and null when
        // no row has that id.
        return await _context.Translations.FindAsync(id);
    }

    public async Task<List<Translation>> GetTranslations(Guid companyId, bool includeAdministrationTranslates = false)
    {
        var companyTranslationsQuery = BuildCompanyTranslationsQuery(companyId, includeAdministrationTranslates);
        var globalTranslationsQuery = BuildGlobalTranslationsQuery(includeAdministrationTranslates);

        var companyTranslations = await companyTranslationsQuery.ToListAsync();
        // These are the keys the company already defines; global entries with one of these
        // normalized keys are dropped so the company version shadows the default. Example: the
        // company has SAVE and the defaults have SAVE and CANCEL, so the result holds the company
        // SAVE plus the default CANCEL.
        var existingKeys = companyTranslations.Select(t => t.NormalizedKey).ToHashSet();

        var globalTranslations = await globalTranslationsQuery.ToListAsync();
        var additionalTranslations = globalTranslations.Where(t => !existingKeys.Contains(t.NormalizedKey)).ToList();

        companyTranslations.AddRange(additionalTranslations);
        // Sorting happens after the merge, so company and default entries end up interleaved by
        // Key.
        return companyTranslations.OrderBy(c => c.Key).ToList();
    }

    public async Task<Dictionary<string, string>> GetTranslationsByLanguage(Guid companyId, string language, bool includeAdministrationTranslates = false)
    {
        // A null language stays null; later it falls through to the Polish switch and the Polish
        // column.
        language = language?.ToLower();

        // Check company translation settings
        if (!await IsTranslationEnabledForLanguage(companyId, language))
        {
            // Translation disabled — only Administration global translations
            if (includeAdministrationTranslates)
            {
                // With translation switched off for this language, administration callers still
                // get the shared defaults, permission entries included, but no company overrides.
                var adminQuery = BuildGlobalTranslationsQuery(true);
                return await ExecuteTranslationQueries(null, adminQuery, language);
            }

            return new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        var companyQuery = BuildCompanyTranslationsQuery(companyId, includeAdministrationTranslates);
        var globalQuery = BuildGlobalTranslationsQuery(includeAdministrationTranslates);
        return await ExecuteTranslationQueries(companyQuery, globalQuery, language);
    }

    public async Task<Dictionary<string, string>> GetTranslationsByLanguageAndKeys(Guid companyId, string language, IEnumerable<string> translationKeys)
    {
        language = language?.ToLower();

        if (!await IsTranslationEnabledForLanguage(companyId, language))
        {
            return new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        // Keys are upper-cased to match NormalizedKey, and the set is built once so both queries
        // below can filter on it. A null sequence or a null element throws here.
        var normalizedKeysToFind = translationKeys
            .Select(k => k.ToUpper())
            .ToHashSet(StringComparer.OrdinalIgnoreCase);

        // Both queries use the default flag, so administration-permission entries are never
        // returned by this method.
        var companyQuery = BuildCompanyTranslationsQuery(companyId)
            .Where(t => normalizedKeysToFind.Contains(t.NormalizedKey));
        var globalQuery = BuildGlobalTranslationsQuery()
            .Where(t => normalizedKeysToFind.Contains(t.NormalizedKey));

        return await ExecuteTranslationQueries(companyQuery, globalQuery, language);
    }

    private async Task<Dictionary<string, string>> ExecuteTranslationQueries(
        IQueryable<Translation> companyQuery,
        IQueryable<Translation> globalQuery,
        string language)
    {
        // A null company query means only defaults are wanted, as in the disabled-language path of
        // GetTranslationsByLanguage.
        var companyTranslations = companyQuery != null
            ? await ProjectTranslationsByLanguage(companyQuery, language).ToListAsync()
            : new List<(string Key, string Value)>();

        // Shadowing here compares the display Key case-insensitively, whereas GetTranslations
        // compares NormalizedKey.
        var existingKeys = companyTranslations.Select(t => t.Key).ToHashSet(StringComparer.OrdinalIgnoreCase);

        var projectedGlobalQuery = ProjectTranslationsByLanguage(globalQuery, language);
        var globalTranslations = await projectedGlobalQuery.ToListAsync();

        var filteredGlobalTranslations = globalTranslations
            .Where(t => !existingKeys.Contains(t.Key))
            .ToList();

        // Empty values are removed only after shadowing, so a company entry with an empty value
        // for this language hides the default and the key is then missing from the result.
        // Example: a company Save with empty English text plus a default SAVE with English text
        // gives no entry. When keys differ only in case, grouping keeps the first value.
        var allTranslations = companyTranslations.Concat(filteredGlobalTranslations)
            .Where(t => !string.IsNullOrEmpty(t.Value))
            .GroupBy(t => t.Key, StringComparer.OrdinalIgnoreCase)
            .Select(g => new KeyValuePair<string, string>(g.Key, g.First().Value))
            .ToDictionary(kvp => kvp.Key, kvp => kvp.Value, StringComparer.OrdinalIgnoreCase);

        return allTranslations;
    }

    /// <summary>
    /// Without includeAdministrationTranslates, administration-permission entries are excluded.
    /// </summary>
    private IQueryable<Translation> BuildCompanyTranslationsQuery(Guid companyId, bool includeAdministrationTranslates = false)
    {
        if (!includeAdministrationTranslates)
        {
            return _context.Translations
                .Where(c => c.CompanyId == companyId && c.Type != EDictionaryType.AdministrationPermissions);
        }

        return _context.Translations
            .Where(c => c.CompanyId == companyId);
    }

    /// <summary>
    /// Shared defaults are the entries owned by the company whose Shortcut is "Administracja".
    /// Administration-permission entries are excluded unless includeAdministrationTranslates is set.
    /// </summary>
    private IQueryable<Translation> BuildGlobalTranslationsQuery(bool includeAdministrationTranslates = false)
    {
        if (!includeAdministrationTranslates)
        {
            return _context.Translations
                .Where(c => c.Company.Shortcut == "Administracja" && c.Type != EDictionaryType.AdministrationPermissions);
        }

        return _context.Translations
            .Where(c => c.Company.Shortcut == "Administracja");
    }

    private static IQueryable<(string Key, string Value)> ProjectTranslationsByLanguage(IQueryable<Translation> query, string language)
    {
        // Picking the column through a switch keeps the projection translatable to SQL, so only
        // the key and one text column are loaded. Any unrecognised code, including null, reads the
        // Polish column.
        return language switch
        {
            "pl" => query.Select(t => new ValueTuple<string, string>(t.Key, t.Polish)),
            "en" => query.Select(t => new ValueTuple<string, string>(t.Key, t.English)),
            "ru" => query.Select(t => new ValueTuple<string, string>(t.Key, t.Russian)),
            "de" => query.Select(t => new ValueTuple<string, string>(t.Key, t.Deutsch)),
            "ua" => query.Select(t => new ValueTuple<string, string>(t.Key, t.Ukrainian)),
            _ => query.Select(t => new ValueTuple<string, string>(t.Key, t.Polish))
        };
    }

    public async Task Create(Translation obj)
    {
        // AddAsync only starts tracking the entity; the row is written when the context saves.
        await _context.Translations.AddAsync(obj);
    }

    public void Remove(Translation obj)
    {
        // Marks the entity as deleted in the context; the row is removed on the next save.
        _context.Remove(obj);
    }

    private async Task<bool> IsTranslationEnabledForLanguage(Guid companyId, string language)
    {
        language = language?.ToLower();

        // Only the five flags are selected, so the company entity itself is neither loaded nor
        // tracked.
        var settings = await _context.Companies
            .Where(c => c.Id == companyId)
            .Select(c => new
            {
                c.CanTranslatePl,
                c.CanTranslateEn,
                c.CanTranslateDe,
                c.CanTranslateRu,
                c.CanTranslateUa
            })
            .FirstOrDefaultAsync();

        // An unknown company id yields no settings and counts as disabled, so callers return an
        // empty or defaults-only dictionary.
        if (settings == null) return false;

        // The fallback mirrors ProjectTranslationsByLanguage: any unrecognised code is governed by
        // the Polish flag.
        return language switch
        {
            "pl" => settings.CanTranslatePl,
            "en" => settings.CanTranslateEn,
            "de" => settings.CanTranslateDe,
            "ru" => settings.CanTranslateRu,
            "ua" => settings.CanTranslateUa,
            _ => settings.CanTranslatePl
        };
    }
}
