/*
 * Defines the key and translation pair returned by the translate-keys query, an extension that
 * looks up a translation for a key, and the query handler's injected database context and
 * current-user service.
 */
using System.Collections.Generic;
using Application.Abstractions;
using MediatR;

namespace Application.CaApplication.Translations.Queries.TranslateKeys;

public class TranslatedKeyModel
{
    public string? Key { get; set; }
    public string? TranslatedKey { get; set; }
}

public static class TranslatedKeyModelExtensions
{
    public static string? GetTranslation(this IEnumerable<TranslatedKeyModel> translatedKeys, string? key)
    {
        var upperKey = key?.ToUpper();
        // The match upper-cases both sides and takes the first hit; with no entry for "Save" it
        // returns "Save" itself. A null key matches nothing and yields null, and every entry's Key
        // must be non-null.
        return translatedKeys.FirstOrDefault(x => x.Key!.ToUpper() == upperKey)?.TranslatedKey ?? key;
    }
}

public partial class TranslateKeysQueryHandler : IRequestHandler<TranslateKeysQuery, ICollection<TranslatedKeyModel>>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;

    public TranslateKeysQueryHandler(IAppDbContext context, ICurrentUserService currentUserService)
    {
        _context = context;
        _currentUserService = currentUserService;
    }
}
