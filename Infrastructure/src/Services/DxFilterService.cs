using System.Globalization;
using Application.Core;
using Application.Core.Container;
using Application.Core.Repositories;
using Application.Core.Repositories.Calendar;
using Application.Core.Services;
using Application.DevExtreme;
using Application.Extensions;
using DevExtreme.AspNet.Data;
using Domain.Helpers;
using Microsoft.Extensions.Caching.Memory;

namespace Infrastructure.Services;

/// <summary>
/// Usługa przetwarzania filtrów i sortowania dla DevExtreme DataSourceLoadOptions.
/// </summary>
internal sealed class DxFilterService(IMemoryCache memoryCache, IUserApplicationRepository userApplicationRepository,ICache cache) : IDxFilterService
{
    #region Fields

    private const int CacheExpirationMinutes = 15;
    private const string DefinitionNameField = "definitionName";

    #endregion

    #region Public

    /// <summary>
    /// Obsługa smart filter dla definitionName — mapuje tłumaczenia na applicationId.
    /// Zamienia definitionName filter na applicationId filter.
    /// </summary>
    public async Task ApplyUserApplicationDefinitionNameSmartFilter(DataSourceLoadOptions loadOptions, string userId, Guid companyId, bool importantOnly = false,string language = null)
    {
        var filterList = loadOptions.Filter;
        if (filterList is null) return;

        // Sprawdź czy filtr zawiera definitionName
        if (!HasDefinitionNameFilter(filterList)) return;

        // Pobierz mapowanie tłumaczeń z cache
        var definitions = await GetCachedDefinitions(userId, companyId, importantOnly,language);
        // Without translations the filter is left as sent.
        if (definitions is null) return;

        // Zamień definitionName filter na applicationId filter (konwersja tłumaczeń → applicationId)
        ReplaceDefinitionNameFilter(filterList, definitions);
    }
    private async Task<List<FilterValueDto>> GetCachedDefinitions(string userId, Guid companyId, bool importantOnly, string language = null)
    {
        // Without an explicit language the user's preferred language is used, so filter and sort
        // share one cache entry per company, user, language and importantOnly flag.
        var userLanguage = string.IsNullOrWhiteSpace(language) ? cache.FindUser(userId).GetPreferredLanguage() : language;
        var field = DefinitionNameField.ToLower();
        var cacheKey = Constants.CacheKeys.UserApplicationFilterValuesKey(companyId, userId, userLanguage, field, importantOnly);

        var sharedDefinitions = await memoryCache.GetOrCreateAsync(cacheKey, async entry =>
        {
            // The translation list expires fifteen minutes after it is loaded, regardless of how
            // often it is read.
            entry.AbsoluteExpirationRelativeToNow = TimeSpan.FromMinutes(CacheExpirationMinutes);

            var fields = new List<string> { DefinitionNameField };
            return await userApplicationRepository.GetDistinctTranslatedColumnValues(
                userId, companyId, userLanguage, fields, importantOnly);
        });

        // Returns null when the repository result lacks the definitionName entry; callers then
        // leave the request unchanged.
        return sharedDefinitions?.ContainsKey(DefinitionNameField) == true ? sharedDefinitions[DefinitionNameField] : null;
    }

    /// <summary>
    /// Obsługa smart sort dla definitionName — mapuje sort order na applicationId.
    /// Zwraca obliczony SortOrderMap i kierunek sortowania.
    /// </summary>
    public async Task<DefinitionNameSortResult?> ApplyUserApplicationDefinitionNameSmartSort(
        DataSourceLoadOptions loadOptions,
        List<UserApplicationCacheModel> cachedApplications,
        string userId, Guid companyId, bool importantOnly = false,string language = null)
    {
        // Returns null whenever there is nothing to remap: no sort, no definitionName sort, no
        // applications or no translations.
        if (loadOptions.Sort is null || loadOptions.Sort.Length == 0) return null;

        var definitionNameSort = loadOptions.Sort.FirstOrDefault(s =>
            s.Selector?.Equals(DefinitionNameField, StringComparison.OrdinalIgnoreCase) is true);

        // No definitionName sort — not our concern
        if (definitionNameSort is null) return null;

        // No cached data to compute mapping
        if (cachedApplications is null || cachedApplications.Count == 0) return null;

        // Pobierz definitionName distinct values z cache (wspólny cache)
        var definitions = await GetCachedDefinitions(userId, companyId, importantOnly,language);
        if (definitions is null) return null;

        // Mapuj definitionName → translated value
        var definitionNameByApplicationId = cachedApplications
            .GroupBy(app => app.ApplicationId)
            .ToDictionary(g => g.Key, g => g.First().DefinitionName);

        var translatedByDefinitionName = definitions
            .Where(d => d.Id.HasValue && definitionNameByApplicationId.ContainsKey(d.Id.Value))
            .Select(d => new
            {
                DefinitionName = definitionNameByApplicationId[d.Id.Value],
                TranslatedValue = string.IsNullOrWhiteSpace(d.TranslatedValue) ? definitionNameByApplicationId[d.Id.Value] : d.TranslatedValue
            })
            .GroupBy(x => x.DefinitionName, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(g => g.Key, g => g.First().TranslatedValue, StringComparer.OrdinalIgnoreCase);

        // Alfabetyczny sort wg tłumaczeń, potem przypisz unikalne indeksy
        // Użyj odpowiedniego komparatora dla języka
        CultureInfo culture;
        // An unknown or malformed language code throws from GetCultureInfo; sorting then falls
        // back to the invariant culture.
        try
        {
            var cultureName = string.IsNullOrWhiteSpace(language) ? cache.FindUser(userId).GetPreferredLanguage() : language;
            culture = CultureInfo.GetCultureInfo(cultureName);
        }
        catch
        {
            culture = CultureInfo.InvariantCulture;
        }
        
        var comparer = StringComparer.Create(culture, ignoreCase: true);
        
        // Apps are ordered by translated name, then by raw name to break ties, and numbered 0, 1,
        // 2 in that order; an application appearing several times keeps its first, lowest index.
        var sortOrderMap = cachedApplications
            .OrderBy(app => translatedByDefinitionName.GetValueOrDefault(app.DefinitionName, app.DefinitionName), comparer)
            .ThenBy(app => app.DefinitionName, comparer)
            .Select((app, index) => new { app.ApplicationId, SortOrder = index })
            .GroupBy(x => x.ApplicationId)
            .ToDictionary(g => g.Key, g => g.First().SortOrder);

        // Returns null when no order could be built, leaving the original sort in place.
        if (sortOrderMap.Count == 0) return null;

        // Zmień sort order field na DefinitionNameSortOrder i kierunek na zachowany Desc state
        var newSort = loadOptions.Sort.Select(s =>
        {
            if (s.Selector?.Equals(DefinitionNameField, StringComparison.OrdinalIgnoreCase) is true)
            {
                // The grid's definitionName sort is swapped for DefinitionNameSortOrder keeping
                // its direction; other sort entries are passed through unchanged.
                return new SortingInfo
                {
                    Selector = "DefinitionNameSortOrder",
                    Desc = s.Desc
                };
            }
            return s;
        }).ToArray();
        loadOptions.Sort = newSort;

        return new DefinitionNameSortResult
        {
            SortOrderMap = sortOrderMap,
            Descending = definitionNameSort.Desc
        };
    }

    #endregion

    #region Logic

    /// <summary>
    /// Sprawdza czy filtr (rekurencyjnie) zawiera pole definitionName.
    /// </summary>
    private bool HasDefinitionNameFilter(System.Collections.IList filter)
    {
        // Filters nest as lists of lists, so the search recurses into every sublist.
        foreach (var item in filter)
        {
            if (item is System.Collections.IList nested)
            {
                if (HasDefinitionNameFilter(nested)) return true;
            }
            else if (item is string s && s.Equals(DefinitionNameField, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Zamienia definitionName filter na applicationId filter.
    /// Używa tłumaczeń z cache do dopasowania wartości i wyszukuje odpowiadające applicationId.
    /// </summary>
    private void ReplaceDefinitionNameFilter(System.Collections.IList filter, List<FilterValueDto> definitions)
    {
        for (int i = 0; i < filter.Count; i++)
        {
            if (filter[i] is System.Collections.IList nested)
            {
                ReplaceDefinitionNameFilter(nested, definitions);
            }
            else if (filter[i] is string s && s.Equals(DefinitionNameField, StringComparison.OrdinalIgnoreCase))
            {
                // Sprawdź czy następujący element jest operatorem (=, contains, itd.)
                if (i + 2 < filter.Count && filter[i + 1] is string operand)
                {
                    var filterValueElement = filter[i + 2];
                    var op = operand.ToLowerInvariant();
                    var negate = op is "<>" or "notcontains";
                    var idOperator = negate ? "<>" : "=";
                    {
                        if (filterValueElement is string searchText)
                        {
                            Func<string, bool> isMatch = op switch
                            {
                                "=" or "<>" => v => v.Equals(searchText, StringComparison.OrdinalIgnoreCase),
                                "startswith" => v => v.StartsWith(searchText, StringComparison.OrdinalIgnoreCase),
                                "endswith" => v => v.EndsWith(searchText, StringComparison.OrdinalIgnoreCase),
                                _ => v => v.Contains(searchText, StringComparison.OrdinalIgnoreCase)
                            };
                            // Znajdź applicationId dla tłumaczonych wartości które pasują
                            var matchingApplicationIds = definitions
                                .Where(d => d.Id.HasValue && d.TranslatedValue is not null && isMatch(d.TranslatedValue))
                                .Select(d => d.Id!.Value)
                                .Distinct()
                                .ToList();

                            if (matchingApplicationIds.Count == 0)
                            {
                                // Nie znalezione — zamień na filter z niemożliwą wartością
                                filter[i] = "applicationId";
                                filter[i + 1] = idOperator;
                                // No match rewrites the condition to applicationId = -1 (or <> -1
                                // for a negated operator), so the query returns no rows (or all
                                // rows) instead of ignoring the filter.
                                filter[i + 2] = -1;
                            }
                            else if (matchingApplicationIds.Count == 1)
                            {
                                filter[i] = "applicationId";
                                filter[i + 1] = idOperator;
                                filter[i + 2] = matchingApplicationIds[0];
                            }
                            else
                            {
                                // Wiele applicationId — używaj or operator
                                var orConditions = new List<object>();
                                for (int j = 0; j < matchingApplicationIds.Count; j++)
                                {
                                    // Each match becomes its own [applicationId, =, id] triple
                                    // joined by "or" ([applicationId, <>, id] joined by "and" for a
                                    // negated operator); for ids A, B, C this builds [A-triple, or,
                                    // B-triple, or, C-triple].
                                    orConditions.Add(new object[] { "applicationId", idOperator, matchingApplicationIds[j] });
                                    if (j < matchingApplicationIds.Count - 1)
                                    {
                                        orConditions.Add(negate ? "and" : "or");
                                    }
                                }
                                // The triple is replaced by the whole chain; filter.Clear drops
                                // any sibling conditions at this level, so the result holds only
                                // the applicationId conditions.
                                filter.Clear();
                                foreach (var item in orConditions)
                                {
                                    filter.Add(item);
                                }
                            }
                            // Only the first definitionName condition at this level is rewritten;
                            // the loop stops after it.
                            break; // Koniec zamiany
                        }
                    }
                }
            }
        }
    }

    #endregion
}
