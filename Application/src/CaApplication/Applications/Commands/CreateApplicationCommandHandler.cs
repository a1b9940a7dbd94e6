/*
 * Creates a new application definition for the current user's company and returns its new id.
 * Handle first sends the header and footer HTML through the image service and maps the incoming
 * resource onto a fresh entity. It then stops with 400 when the category is missing or belongs to
 * another company, when the multi-company configuration is invalid, or when the predefined type
 * mark cannot be set. After that it fills dependent settings, applies defaults, saves through the
 * repository and commits, and reloads the saved entity into the application cache.
 */
using Application.Abstractions;
using Application.Applications.Services;
using Application.Controllers.Resources;
using Application.Controllers.ViewModels;
using Application.Core;
using Application.CaInfrastructure.Services.File;
using Application.DomainExtensions;
using Application.Extensions;
using Domain;
using Domain.Common;
using Domain.ComplexTypes;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.AspNetCore.Html;

namespace Application.CaApplication.Applications.Commands;

public sealed class CreateApplicationCommandHandler : IRequestHandler<CreateApplicationCommand, Result<int>>
{
    /// <summary>
    /// Set once in the constructor and shared by Handle and its helpers; the context is also passed
    /// on to the extension methods and to the cache load.
    /// </summary>
    private IAppDbContext context;
    private IRepositoryWrapper repository;
    private IApplicationRepository applicationRepository;
    private Application.Core.Solid.Cache.ICacheService<Domain.Application, Domain.ApplicationBase> applicationCache;
    private IHtmlImageService htmlImageService;
    private IApplicationTypeMarkService typeMarkService;
    private ICurrentUserService currentUserService;

    public CreateApplicationCommandHandler(
        IAppDbContext context,
        IRepositoryWrapper repository,
        IApplicationRepository applicationRepository,
        Application.Core.Solid.Cache.ICacheService<Domain.Application, Domain.ApplicationBase> applicationCache,
        IHtmlImageService htmlImageService,
        IApplicationTypeMarkService typeMarkService, ICurrentUserService currentUserService)
    {
        this.context = context;
        this.repository = repository;
        this.applicationRepository = applicationRepository;
        this.applicationCache = applicationCache;
        this.htmlImageService = htmlImageService;
        this.typeMarkService = typeMarkService;
        this.currentUserService = currentUserService;
    }

    public async Task<Result<int>> Handle(CreateApplicationCommand command, CancellationToken cancellationToken)
    {
        // Read first because the image processing and every later check are scoped to this company
        // id.
        var companyId = currentUserService.GetCompanyIdOrThrow();
        var applicationResource = command.ApplicationResource;
        // The cancellation flag is taken from the command, not from the resource, and is set
        // before the resource is mapped.
        var application = new Domain.Application() { IsCancellationApplication = command.CancellationApplication };
        // The entity has not been saved yet, so this old header comes from the new object and not
        // from stored data.
        var oldAppHeaderHtml = new HtmlString(application.ApplicationHeader ?? string.Empty);
        // Must run before ApplyUpdate, because it writes the rewritten header and footer back into
        // the resource that ApplyUpdate then copies onto the entity.
        await ProcessApplicationHeaderAndFooter(command, companyId, application, oldAppHeaderHtml, cancellationToken);
        ApplicationMapping.ApplyUpdate(application, applicationResource);

        // A missing category, or one of another company, stops creation with 400 before anything is written.
        var category = await repository.ApplicationCategory.Find(application.CategoryId);
        if (category is null || category.AccessDenied(companyId))
        {
            return Result<int>.Failure(new[] { "Application category not found" }, System.Net.HttpStatusCode.BadRequest);
        }

        // Only the first error of this validation is returned to the caller.
        var multiValidation = await ValidateMultipleCompanyApplicationConfig(applicationResource, application);
        if (multiValidation.Failed)
        {
            return Result<int>.Failure(new[] { multiValidation.FirstError }, System.Net.HttpStatusCode.BadRequest);
        }

        // Unlike the multi-company check above, every error from this check is returned.
        var typeMarkValidation = typeMarkService.EnsureCanSetPredefinedType(companyId, application, applicationResource);
        if (typeMarkValidation.Failed)
        {
            return Result<int>.Failure(typeMarkValidation.Errors, System.Net.HttpStatusCode.BadRequest);
        }

        // These steps work on the mapped entity. SetAttachmentDefinitions must come before
        // UpdateHrData, which receives the attachment definitions it has just set.
        await Application.DomainExtensions.ApplicationExtensions.SetSkippedResources(application, applicationResource, companyId, context);
        await Application.DomainExtensions.ApplicationExtensions.SetCancelApplicationRoles(application, applicationResource, context);
        Application.DomainExtensions.ApplicationExtensions.UpdateApplicationPrints(application, applicationResource.ApplicationPrints);
        Application.DomainExtensions.ApplicationExtensions.SetAttachmentDefinitions(application, applicationResource.AttachmentDefinitions);
        Application.DomainExtensions.ApplicationExtensions.UpdateVisibility(application, applicationResource, context);

        Application.DomainExtensions.ApplicationExtensions.UpdateHrData(application, applicationResource,
            application.AttachmentDefinitions, context);

        application.ConfigurePeriodical();

        // A time-bound application is always given the one-day date type, whatever date type the
        // resource asked for.
        if (application.TimeRequired)
        {
            application.DateType = ApplicationDateType.OneDay;
        }

        // Group issuing needs the deputy field. An access of None is raised to Optional, and any
        // other value is kept.
        if (application.AllowGroupApplicationIssuing && application.DeputyAccess == ApplicationFieldAccess.None)
        {
            application.DeputyAccess = ApplicationFieldAccess.Optional;
        }

        // No application is saved without an acceptance step: when none was given, a single
        // Structure step with order 0 is added.
        if (application.AcceptanceQueue.Count == 0)
        {
            application.AcceptanceQueue.Add(new ApplicationAcceptanceQueue
            {
                Order = 0,
                Type = ApplicationAcceptanceType.Structure
            });
        }

        await applicationRepository.Create(application);

        // Create only hands the entity to the repository, and the id returned below is read after
        // this commit.
        await repository.Commit();

        // Reloads only the entry with the new id, so that reads through the cache can see the
        // application just saved.
        await applicationCache.LoadByCondition(c => c.Id == application.Id, context, true, cancellationToken);

        return Result<int>.Success(application!.Id);
    }

    /// <summary>
    /// Sends the requested header and footer HTML to the image service, together with the entity's
    /// current values as the old HTML. The resource's header and footer are then replaced with the
    /// returned HTML, and the null-forgiving operators treat both incoming values as present.
    /// </summary>
    private async Task ProcessApplicationHeaderAndFooter(CreateApplicationCommand command, Guid companyId, Domain.Application application, HtmlString oldHeader,
        CancellationToken cancellationToken)
    {
        var rewrittenHeader = await htmlImageService.HandleImageProcessing(new HtmlString(command.ApplicationResource.ApplicationHeader!), oldHeader,
            companyId, cancellationToken);
        command.ApplicationResource.ApplicationHeader = rewrittenHeader.Value;

        var oldFooter = new HtmlString(application.ApplicationFooter ?? string.Empty);
        var rewrittenFooter = await htmlImageService.HandleImageProcessing(new HtmlString(command.ApplicationResource.ApplicationFooter!),
            oldFooter, companyId, cancellationToken);
        command.ApplicationResource.ApplicationHeader = rewrittenHeader.Value;
        command.ApplicationResource.ApplicationFooter = rewrittenFooter.Value;
    }

    /// <summary>
    /// Loads the applications named in the multiple-create configuration, with their categories,
    /// and the id and name of every company. Both are read without tracking, and the entity's
    /// ValidateMultipleApplicationConfiguration decides the result.
    /// </summary>
    private async Task<Result<List<MultipleApplicationConfigValidationViewModel>>> ValidateMultipleCompanyApplicationConfig(ApplicationResource applicationResource, Domain.Application application)
    {
        var applicationMultiToValid = await context
            .Applications
            .Include(x => x.Category)
            .Where(x => applicationResource.ApplicationMultipleCreateConfiguration.Select(a => a.ApplicationId).Contains(x.Id))
            .AsNoTracking()
            .ToListAsync();
        var companies = await context
            .Companies
            .Select(x => new CompanyMinimalInfo
            {
                Id = x.Id,
                Name = x.Name
            })
            .AsNoTracking()
            .ToArrayAsync();

        return application.ValidateMultipleApplicationConfiguration(companies, applicationMultiToValid);
    }
}
