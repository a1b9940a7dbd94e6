/*
 * Edits an application's configuration for the current user's company and returns a Result whose
 * HTTP status tells the caller why it failed. Handle checks the request and loads the application.
 * It then rewrites the header and footer HTML through the image service and copies the resource
 * onto the tracked entity. After validating the multiple-create configuration, it sets defaults
 * and related data before a single commit. Once committed, the entity's collections are loaded so
 * the cache is refreshed from a fully populated model.
 */
using Application.Abstractions;
using Application.Applications.Services;
using Application.Controllers.Resources;
using Application.Controllers.ViewModels;
using Application.Core;
using Application.Core.Solid.Cache;
using Application.CaInfrastructure.Services.File;
using Application.DomainExtensions;
using Domain;
using Domain.Common;
using Domain.TempAbstractions.Messaging;
using FluentValidation;
using MediatR;
using Microsoft.EntityFrameworkCore;
using ProjectExtensions = Application.Controllers.Resources.ApplicationMapping;
using Microsoft.AspNetCore.Html;

namespace Application.CaApplication.Applications.Commands;

public sealed class UpdateApplicationCommandHandler : ICommandHandler<UpdateApplicationCommand>
{
    private readonly IAppDbContext _context;
    private readonly IRepositoryWrapper _repository;
    private readonly IApplicationRepository _applicationRepository;
    /// <summary>
    /// Only written to here: LoadFromModel refreshes it from the saved entity at the end of Handle.
    /// </summary>
    private readonly ICacheService<Domain.Application, Domain.ApplicationBase> _applicationCache;
    private readonly IHtmlImageService _htmlImageService;
    private readonly IApplicationTypeMarkService _typeMarkService;
    private readonly ICurrentUserService _currentUserService;

    public UpdateApplicationCommandHandler(IAppDbContext context, IRepositoryWrapper repository, IApplicationRepository applicationRepository, ICacheService<Domain.Application, Domain.ApplicationBase> applicationCache, IHtmlImageService htmlImageService, IApplicationTypeMarkService typeMarkService, ICurrentUserService currentUserService)
    {
        _context = context;
        _repository = repository;
        _applicationRepository = applicationRepository;
        _applicationCache = applicationCache;
        _htmlImageService = htmlImageService;
        _typeMarkService = typeMarkService;
        _currentUserService = currentUserService;
    }

    /// <summary>
    /// Step order matters: old HTML is read before ApplyUpdate overwrites it, and image processing
    /// finishes before ApplyUpdate copies the resource. Every entity change is made before the one
    /// Commit call.
    /// </summary>
    public async Task<Result> Handle(UpdateApplicationCommand command, CancellationToken cancellationToken)
    {
        var companyId = _currentUserService.GetCompanyIdOrThrow();
            
        // A missing Id fails with 400 before any lookup; an unknown Id then gives 404.
        if (!command.ApplicationResource.Id.HasValue)
            return Result.Failure(["Id of the application resource is required"], System.Net.HttpStatusCode.BadRequest);

        var application = await _applicationRepository.Find(command.ApplicationResource.Id.Value);

        if (application is null)
            return Result.Failure(["Application not found"], System.Net.HttpStatusCode.NotFound);

        // An application outside the caller's company fails with 403 and an empty error list.
        if (application.AccessDenied(companyId))
            return Result.Failure([], System.Net.HttpStatusCode.Forbidden);
            
        // Captured before the entity is updated, so it holds the stored header; a null header
        // becomes an empty string.
        var oldHeader = new HtmlString(application.ApplicationHeader ?? string.Empty);
        var typeMarkValidation = _typeMarkService.EnsureCanSetPredefinedType(companyId, application, command.ApplicationResource);
        if (typeMarkValidation.Failed)
            return typeMarkValidation;
            
        // Runs before ApplyUpdate because it writes the rewritten HTML back into the command's
        // resource, which ApplyUpdate then copies onto the entity.
        await ProcessApplicationHeaderAndFooter(command, companyId, application, oldHeader, cancellationToken);

        ProjectExtensions.ApplyUpdate(application, command.ApplicationResource);

        // Runs after ApplyUpdate so the domain check sees the new configuration. On failure the
        // tracked entity is already changed in memory but this handler does not commit it.
        var validationResult = await ValidateMultipleCompanyApplicationConfig(command.ApplicationResource, application);
        if (validationResult.Failed)
            return Result.Failure(validationResult.Errors, System.Net.HttpStatusCode.BadRequest);

        // Applications that require a time are forced to a one-day date type, whatever the
        // resource sent.
        if (application.TimeRequired)
            application.DateType = ApplicationDateType.OneDay;

        // An empty acceptance queue gets one default step, order 0 accepted by structure, so it is
        // not saved empty.
        if (application.AcceptanceQueue.Count == 0)
        {
            application.AcceptanceQueue.Add(new ApplicationAcceptanceQueue
            {
                Order = 0,
                Type = ApplicationAcceptanceType.Structure
            });
        }

        await application.SetCancelApplicationRoles(command.ApplicationResource, _context);

        await application.SetSkippedResources(command.ApplicationResource, companyId, _context);

        // The company filter means an unknown id, a missing id or another company's category
        // leaves Category null instead of failing.
        var category = await _context.ApplicationCategories.FirstOrDefaultAsync(
            x => x.Id == command.ApplicationResource.CategoryId && companyId == x.CompanyId, cancellationToken);
            
        application.Category = category;
        await SetHrEventDefinition(command, application, cancellationToken);
        
        application.UpdateApplicationPrints(command.ApplicationResource.ApplicationPrints);
        application.SetAttachmentDefinitions(command.ApplicationResource.AttachmentDefinitions);
        application.UpdateVisibility(command.ApplicationResource, _context);
        application.UpdateHrData(command.ApplicationResource, application.AttachmentDefinitions, _context);
        application.ConfigurePeriodical();

        // Group issuing with deputy access disabled is raised to Optional, as on creation, before
        // the commit so that it is saved and cached.
        if (application is {AllowGroupApplicationIssuing: true, DeputyAccess: ApplicationFieldAccess.None})
            application.DeputyAccess = ApplicationFieldAccess.Optional;

        await _repository.Commit();
        // Loaded after the commit so the cached model includes role paths, attachment definitions
        // and multiple-create configurations with their related data.
        await LoadReferencesBeforeCaching(application);
        
        _applicationCache.LoadFromModel(application);
        
        return Result.Success();
    }
    /// <summary>
    /// Explicitly loads five collections of the tracked application, one query each. Role paths and
    /// attachment definitions bring their roles. Multiple-create configurations bring their
    /// application's category and that category's company. WorkTimeAcceptanceRolePath is loaded
    /// with no include.
    /// </summary>
    private async Task LoadReferencesBeforeCaching(Domain.Application application)
    {
        await _context.Entry(application)
            .Collection(a => a.AcceptanceRolePath)
            .Query()
            .Include(p => p.Role)
            .LoadAsync();

        await _context.Entry(application)
            .Collection(p => p.WorkTimeAcceptanceRolePath)
            .LoadAsync();

        await _context.Entry(application)
            .Collection(p => p.AdditionalAcceptanceRolePath)
            .Query()
            .Include(x => x.Role)
            .LoadAsync();

        await _context.Entry(application)
            .Collection(p => p.AttachmentDefinitions)
            .Query()
            .Include(x => x.Roles)
            .LoadAsync();
        
        await _context.Entry(application)
            .Collection(p => p.ApplicationMultipleCreateConfigurations)
            .Query()
            .Include(x => x.Application)
            .ThenInclude(x => x.Category)
            .ThenInclude(x => x.Company)
            .LoadAsync();
    }
    /// <summary>
    /// Clears the HR event definition when the resource has no id. Otherwise it loads the
    /// definition with its Conflicts; an id matching nothing also leaves it null.
    /// </summary>
    private async Task SetHrEventDefinition(UpdateApplicationCommand command, Domain.Application application, CancellationToken cancellationToken)
    {
        if (command.ApplicationResource.HrEventDefinitionId.HasValue)
        {
            var hrEvent = await _context.HrEventDefinitions
                .Include(x => x.Conflicts)
                .FirstOrDefaultAsync(
                    x => x.Id == command.ApplicationResource.HrEventDefinitionId, cancellationToken);
                
            application.HrEventDefinition = hrEvent;
        }    
        else
        {
            application.HrEventDefinition = null;
        }

    }

    /// <summary>
    /// Loads, untracked, the applications named in the resource's multiple-create configuration
    /// with their categories, plus the id and name of every company. Both are passed to the domain
    /// validation of the updated entity.
    /// </summary>
    private async Task<Result<List<MultipleApplicationConfigValidationViewModel>>> ValidateMultipleCompanyApplicationConfig(ApplicationResource applicationResource, Domain.Application application)
    {
        var applicationMultiToValid = await _context.Applications
            .Include(x => x.Category)
            .Where(x =>
                applicationResource.ApplicationMultipleCreateConfiguration.Select(a => a.ApplicationId)
                    .Contains(x.Id))
            .AsNoTracking()
            .ToListAsync();

        var companyIds = await _context.Companies.Select(x => new CompanyMinimalInfo{Id = x.Id, Name = x.Name}).AsNoTracking().ToArrayAsync();

        return application.ValidateMultipleApplicationConfiguration(companyIds, applicationMultiToValid);
    }
    
    /// <summary>
    /// Header and footer are each sent to the image service with their stored version and the
    /// company. The returned HTML replaces the value in the command's resource, leaving the entity
    /// untouched until ApplyUpdate.
    /// </summary>
    private async Task ProcessApplicationHeaderAndFooter(UpdateApplicationCommand command, Guid companyId, Domain.Application application, HtmlString oldHeader, CancellationToken cancellationToken)
    {
        var rewrittenHeader = await _htmlImageService.HandleImageProcessing(
            new HtmlString(command.ApplicationResource.ApplicationHeader), oldHeader, companyId, cancellationToken);
        
        command.ApplicationResource.ApplicationHeader = rewrittenHeader.Value;
        
        // Read from the entity before ApplyUpdate, so it is still the stored footer; null becomes
        // an empty string.
        var oldFooter = new HtmlString(application.ApplicationFooter ?? string.Empty);
        var rewrittenFooter = await _htmlImageService.HandleImageProcessing(
            new HtmlString(command.ApplicationResource.ApplicationFooter), oldFooter, companyId, cancellationToken);

        command.ApplicationResource.ApplicationHeader = rewrittenHeader.Value;
        command.ApplicationResource.ApplicationFooter = rewrittenFooter.Value;
    }
}
