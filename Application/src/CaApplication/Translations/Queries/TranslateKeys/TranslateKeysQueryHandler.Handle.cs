/*
 * Keys are normalized and deduplicated, then one query reads the matching translations of the
 * caller's company and of "Administracja". One row is kept per key, and its text in the requested
 * language is returned.
 */
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.Translations.Queries.TranslateKeys;

public partial class TranslateKeysQueryHandler
{
    /// <summary>
    /// Looks the keys up case-insensitively and returns those that have a text in the language;
    /// a translation of the caller's company wins over the shared one of "Administracja".
    /// </summary>
    public async Task<ICollection<TranslatedKeyModel>> Handle(TranslateKeysQuery request, CancellationToken cancellationToken)
    {
        // Blank keys are dropped and case is folded; for example "abc", "ABC" and " " become the
        // single key "ABC", which is compared with NormalizedKey.
        var normalizedKeys = request.Keys
            .Where(k => !string.IsNullOrWhiteSpace(k))
            .Select(k => k.ToUpper())
            .Distinct()
            .ToList();
        // When no usable key remains, the database is not queried.
        if (normalizedKeys.Count == 0)
            return new List<TranslatedKeyModel>();

        var companyId = _currentUserService.CompanyId;
        var translations = await _context.Translations
            .AsNoTracking()
            .Where(t => normalizedKeys.Contains(t.NormalizedKey))
            .Where(t => t.CompanyId == companyId || t.Company.Shortcut == "Administracja")
            .ToListAsync(cancellationToken);

        // A null or unlisted language gives every row a null text, so the filter below returns an
        // empty list.
        var language = request.Language?.ToLower();
        // Sorting descending on the bool puts the company's own row first when one exists.
        return translations
            .GroupBy(t => t.NormalizedKey)
            .Select(g => g.OrderByDescending(t => t.CompanyId == companyId).First())
            .Select(t => new TranslatedKeyModel
            {
                Key = t.Key,
                TranslatedKey = language switch
                {
                    "pl" => t.Polish,
                    "en" => t.English,
                    "de" => t.Deutsch,
                    "ru" => t.Russian,
                    "ua" => t.Ukrainian,
                    _ => null
                }
            })
            .Where(t => !string.IsNullOrWhiteSpace(t.TranslatedKey))
            .ToList();
    }
}
