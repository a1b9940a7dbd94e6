/*
 * Runs a translation check for one company and pushes its progress and outcome to connected
 * clients over the hub. The handler loads the company and stops early if it is missing or cannot
 * translate. It then hands the company and a progress reporter to the validation service, which
 * scans entities and reports how many translations it created or skipped. Only after the service
 * returns are changes committed through the unit of work, followed by a reload signal and then the
 * result message. Every thrown exception becomes a generic 500 failure result.
 */
using System;
using System.Linq;
using System.Net;
using Application.Abstractions;
using Application.Core;
using Application.Core.Services;
using Application.Signalr;
using Domain.Common;
using Domain.TempAbstractions.Messaging;
using Microsoft.Extensions.Logging;

namespace Application.CaApplication.Translations.Commands.ValidateTranslations;

public sealed class ValidateTranslationsCommandHandler
    : ICommandHandler<ValidateTranslationsCommand, TranslationValidationResult>
{
    private readonly ICompanyRepository _companyRepository;
    private readonly ITranslationValidationService _translationValidationService;
    private readonly IAppHubService _hub;
    private readonly IUnitOfWork _unitOfWork;
    private readonly ILogger<ValidateTranslationsCommandHandler> _logger;

    public ValidateTranslationsCommandHandler(
        ICompanyRepository companyRepository,
        ITranslationValidationService translationValidationService,
        IAppHubService hub,
        IUnitOfWork unitOfWork,
        ILogger<ValidateTranslationsCommandHandler> logger)
    {
        _companyRepository = companyRepository;
        _translationValidationService = translationValidationService;
        _hub = hub;
        _unitOfWork = unitOfWork;
        _logger = logger;
    }

    public async Task<Result<TranslationValidationResult>> Handle(ValidateTranslationsCommand request, CancellationToken cancellationToken)
    {
        try
        {
            var companyId = request.CompanyId;
            var company = await _companyRepository.FindByIdAsync(companyId.ToString(), false);

            // A missing company ends the command with a 404 failure before any progress reporter
            // or hub call is set up.
            if (company is null)
            {
                return Result<TranslationValidationResult>.Failure(
                    "Company not found",
                    HttpStatusCode.NotFound);
            }

            // Companies failing CanTranslate get a 400 failure, and nothing is scanned or
            // committed.
            if (!company.CanTranslate())
            {
                return Result<TranslationValidationResult>.Failure(
                    "Translation is not enabled for this company",
                    HttpStatusCode.BadRequest);
            }

            _logger.LogInformation(
                "Starting translation validation for company {CompanyName}",
                company.Name);

            // Progress<T> posts each report through a captured context or the thread pool, and the
            // async lambda is fire-and-forget. Hub sends can therefore arrive out of order, and a
            // failed send is only logged, since the try block below cannot catch it.
            var progress = new Progress<TranslationValidationProgress>(async p =>
            {
                try
                {
                    await _hub.TranslationValidationProgress(
                        companyId.ToString(),
                        p.CurrentStep,
                        p.TotalSteps,
                        p.CurrentEntityType,
                        p.ProcessedCount,
                        p.CreatedCount);
                }
                catch (Exception ex)
                {
                    _logger.LogWarning(ex, "Failed to send translation validation progress");
                }
            });

            // The service receives the cancellation token, so cancelling during the scan throws
            // into the catch below and skips the commit.
            var result = await _translationValidationService.ValidateTranslationsForCompanyAsync(
                company,
                progress,
                cancellationToken);

            _logger.LogInformation(
                "Translation validation completed. Scanned: {Scanned}, Created: {Created}, Skipped: {Skipped}",
                result.TotalEntitiesScanned,
                result.TranslationsCreated,
                result.TranslationsSkipped);

            // A non-empty Errors list does not stop the run; the commit and notifications below
            // still happen, with only an extra warning logged.
            if (result.Errors.Count > 0)
            {
                _logger.LogWarning(
                    "Translation validation completed with {ErrorCount} errors",
                    result.Errors.Count);
            }

            // Committing comes after the scan and before any notification, so clients are told to
            // reload only once the changes are saved.
            await _unitOfWork.CompleteAsync(cancellationToken);

            await _hub.ReloadTranslations(company.Id.ToString());

            // If either hub send throws, the catch below still returns a 500 failure even though
            // the commit has already happened.
            await _hub.TranslationValidationCompleteWithResult(companyId.ToString(), result);

            return Result<TranslationValidationResult>.Success(result);
        }
        catch (Exception ex)
        {
            // Any exception, cancellation included, is logged and mapped to the same 500 failure
            // instead of being rethrown.
            _logger.LogError(ex, "Error during translation validation");
            return Result<TranslationValidationResult>.Failure(
                "Translation validation failed",
                HttpStatusCode.InternalServerError);
        }
    }
}
