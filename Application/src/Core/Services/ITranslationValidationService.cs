/*
 * Declares a company-wide translation validation that can report progress through an optional
 * IProgress and can be cancelled by token.
 */
using Domain;

namespace Application.Core.Services;

public interface ITranslationValidationService
{
    Task<TranslationValidationResult> ValidateTranslationsForCompanyAsync(
        Company company,
        IProgress<TranslationValidationProgress>? progress = null,
        CancellationToken cancellationToken = default);
}
