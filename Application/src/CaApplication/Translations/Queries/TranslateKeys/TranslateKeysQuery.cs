/*
 * MediatR request whose handler returns TranslatedKeyModel items for keys in one language.
 */
using MediatR;

namespace Application.CaApplication.Translations.Queries.TranslateKeys;

public record TranslateKeysQuery(ICollection<string> Keys, string Language) : IRequest<ICollection<TranslatedKeyModel>>;
