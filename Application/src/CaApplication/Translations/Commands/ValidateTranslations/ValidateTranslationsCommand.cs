/*
 * Carries a company's Guid as a command whose handler answers with a TranslationValidationResult.
 */
using Application.Core.Services;
using Domain.Common;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Translations.Commands.ValidateTranslations;

public sealed record ValidateTranslationsCommand(Guid CompanyId)
    : ICommand<TranslationValidationResult>;
