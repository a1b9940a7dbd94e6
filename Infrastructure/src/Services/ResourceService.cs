/*
 * Manages resources that move between a company's stock and its workers, and builds a resource's
 * view with visibility rules for the current user. The three transfer methods call the domain on
 * both the stock resource and the worker holdings, then merge the two outcomes into one Result.
 * The visibility checks combine ownership of the resource with a role the user may hold.
 * Additional-field definitions are cached per company for five minutes of inactivity. Image links
 * use only the scheme, host and port of the configured API address. QueryAsync loads one resource
 * untracked and uses HidePredefinedField and GetImageUri to fill its view model.
 */
using Application.Abstractions;
using Application.Core;
using Application.Core.Configuration;
using Application.CaApplication.Resources;
using Application.CaApplication.Resources.DTO;
using Application.CaApplication.Resources.Queries;
using Application.CaDomain;
using Domain;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Options;

namespace Infrastructure.Services;

internal sealed class ResourceService : IResourceService
{
    private readonly IAppDbContext _context;
    private readonly IMemoryCache _memoryCache;
    private readonly IUserRepository _userRepository;
    private readonly ICurrentUserService _currentUserService;

    /// <summary>
    /// Only Scheme, Host and Port of this Uri are read, in GetImageUri, so any path in the
    /// configured value is not carried into image links.
    /// </summary>
    private readonly Uri _apiUriBuilder;

    public ResourceService(
        IAppDbContext context,
        IMemoryCache memoryCache,
        IUserRepository userRepository,
        IOptions<BackgroundTaskOptions> configuration,
        ICurrentUserService currentUserService)
    {
        _context = context;
        _memoryCache = memoryCache;
        _userRepository = userRepository;
        _currentUserService = currentUserService;

        // The Uri constructor throws if the configured path is null or not a valid absolute URI,
        // so the service cannot be built from such a value.
        _apiUriBuilder = new Uri(configuration.Value.EPracownikApiPath);
    }

    public Result TransferToWorker(Resource resource, in int quantity, UserResource userResource)
    {
        // Both calls always run, even when the first fails, so the result can carry errors from
        // both sides.
        Result u = resource.TransferToWorker(quantity);
        Result f = userResource.TransferToWorker(quantity);

        if (u.Succeeded && f.Succeeded)
        {
            return Result.Success();
        }
        else
        {
            // Errors are listed with the resource's errors first, then the worker holding's.
            return Result.Failure(u.Errors.Concat(f.Errors));
        }
    }

    public Result TransferFromWorker(IEnumerable<UserResource> userResources, in int quantity, Resource resource)
    {
        // The worker side runs first here, yet the error list below still puts the resource's
        // errors first.
        Result f = userResources.TransferFromWorker(quantity);
        Result u = resource.TransferFromWorker(quantity);

        if (f.Succeeded && u.Succeeded)
        {
            return Result.Success();
        }
        else
        {
            return Result.Failure(u.Errors.Concat(f.Errors));
        }
    }

    public Result RemoveFromWorker(IEnumerable<UserResource> userResources, in int quantity, Resource resource)
    {
        // Like TransferFromWorker on the worker side, but the stock resource records a removal
        // instead of a return.
        Result f = userResources.TransferFromWorker(quantity);
        Result u = resource.RemoveFromWorker(quantity);

        if (f.Succeeded && u.Succeeded)
        {
            return Result.Success();
        }
        else
        {
            return Result.Failure(u.Errors.Concat(f.Errors));
        }
    }

    public async Task<bool> CanCreateUsingDirectRequestAsync(ResourceOperationType operationType, Guid companyId, Resource? resource = null, CancellationToken cancellationToken = default)
    {
        // Takes the first application configured for this company and operation type; any further
        // matches are not looked at.
        var result = await _context.Applications
            .AsNoTracking()
            .Select(x => new
            {
                CompanyId = x.Category.CompanyId,
                ResourceOperationType = x.ResourceOperationType,
                ResourcesThatCanSkipRestriction = x.ResourcesSkippingApplicationRequirement.Select(r => r.Id),
            })
            .FirstOrDefaultAsync(x => x.CompanyId == companyId && x.ResourceOperationType == operationType, cancellationToken);

        // With no matching application the answer is true. Otherwise it is true only if the
        // resource is on the skip list, and a missing resource is checked as id 0. Example: skip
        // list {4, 9}, resource 9 gives true, resource 5 gives false.
        return result?.ResourcesThatCanSkipRestriction.Contains(resource?.Id ?? 0) ?? true;
    }

    public async ValueTask<bool> CanUserSeeAdditionalFieldAsync(int fieldId, string userId, Guid companyId, int? resourceId = null, CancellationToken cancellationToken = default)
    {
        // The cache maps field id to field definition for every resource type of the company.
        // Edits to field definitions may not be seen until the entry has been unused for five
        // minutes.
        var resourceTypeSpecsCache = await _memoryCache.GetOrCreateAsync(Constants.CacheKeys.ResourceTypesKey(companyId), async entry =>
        {
            entry.SlidingExpiration = TimeSpan.FromMinutes(5);

            return await _context.ResourceTypes
                .Where(x => x.CompanyId == companyId)
                .SelectMany(x => x.AdditionalResourceFields)
                .ToDictionaryAsync(x => x.Id, x => x, cancellationToken);
        });

        if (resourceTypeSpecsCache!.TryGetValue(fieldId, out var field))
        {
            // Owner access needs a resource id and a field marked ShowToOwner. Any holding row of
            // that resource with this user as owner counts, whatever its quantity.
            if (resourceId.HasValue && field.ShowToOwner && await _context.UserResources.AnyAsync(x => x.ResourceId == resourceId && x.OwnerId == userId, cancellationToken))
            {
                return true;
            }

            // When owner access does not apply, the field's permitted role is the only other way
            // to see it.
            if (field.PermittedRoleId.HasValue)
            {
                if (_userRepository.HasUserRole(companyId, userId, field.PermittedRoleId.Value))
                {
                    return true;
                }
            }
        }

        // An unknown field id, a field with no permitted role, or a user lacking that role all end
        // here.
        return false;
    }

    /// <summary>
    /// Returns true when the field should be hidden. Example: not an owner, ShowToOwner true and no
    /// permitted role gives true; an owner with ShowToOwner true gives false without a role lookup.
    /// </summary>
    public bool HidePredefinedField(string userId, Guid companyId, bool isOwner, bool showToOwner, int? permittedRoleId)
    {
        if (isOwner && showToOwner)
        {
            return false;
        }

        if (permittedRoleId.HasValue)
        {
            // With a permitted role, the field is hidden exactly when the user lacks that role.
            // Ownership no longer matters here.
            return _userRepository.HasUserRole(companyId, userId, permittedRoleId.Value) is false;
        }

        return true;
    }

    public Uri GetImageUri(int imageId)
    {
        var uri = new UriBuilder
        {
            Host = _apiUriBuilder.Host,
            Path = $"api/resource/image/{imageId}",
            Port = _apiUriBuilder.Port,
            Scheme = _apiUriBuilder.Scheme,
        };

        return uri.Uri;
    }

    public async Task<ResourceQueryResult?> QueryAsync(GetResourceByIdQuery query, CancellationToken cancellationToken = default)
    {
        // Loaded without tracking, because the result is only read into a view model.
        var resource = await _context.Resources
            .AsNoTracking()
            .Include(x => x.Type).ThenInclude(x => x.Group)
            .Include(x => x.Type).ThenInclude(x => x.AdditionalResourceFields)
            .Include(x => x.AdditionalResourceFieldValues)
            .Include(x => x.Images)
            .Include(x => x.Transfers).ThenInclude(x => x.Owner)
            .Include(x => x.Transfers).ThenInclude(x => x.Transferor)
            .FirstOrDefaultAsync(x => x.Id == query.Id, cancellationToken);
        if (resource is null)
            return null;

        // The OwnerId filter only narrows the transfers and user resources shown in the model.
        var transfers = resource.Transfers
            .Where(x => query.OwnerId == null || x.OwnerId == query.OwnerId)
            .ToList();

        // Each Hide flag follows the field's owner and role rules for the current user.
        var userId = _currentUserService.UserId;
        // Ownership is checked on all transfers, not the filtered list, so the OwnerId filter does
        // not change what the current user may see.
        var isOwner = resource.Transfers.Any(x => x.OwnerId == userId);
        bool Hide(bool showToOwner, int? permittedRoleId) =>
            HidePredefinedField(userId, resource.CompanyId, isOwner, showToOwner, permittedRoleId);

        // Each predefined value is set together with its Show, role and Hide entries; the Hide
        // flag does not clear the value here. Each Hide call with a permitted role may ask the
        // user repository once.
        var model = new ResourceViewModelQueryResult
        {
            Id = resource.Id,
            CompanyId = resource.CompanyId,
            Type = resource.Type,
            Name = resource.Type.Name,
            GroupName = resource.Type.Group?.Name,
            Details = resource.Details,
            Quantity = resource.Quantity,
            UniquePhysicalId = resource.UniquePhysicalId,
            Irreclaimable = resource.Irreclaimable,
            AllowAddingNewResources = resource.AllowAddingNewResources,
            BaseImageId = resource.BaseImageId,
            BaseImage = resource.BaseImageId.HasValue ? GetImageUri(resource.BaseImageId.Value).ToString() : null,
            IsLocked = resource.Type.Locked,

            Supplier = resource.Supplier,
            ShowSupplierToOwner = resource.ShowSupplierToOwner,
            SupplierPermittedRoleId = resource.SupplierPermittedRoleId,
            HideSupplier = Hide(resource.ShowSupplierToOwner, resource.SupplierPermittedRoleId),
            PurchaseDate = resource.PurchaseDate,
            ShowPurchaseDateToOwner = resource.ShowPurchaseDateToOwner,
            PurchaseDatePermittedRoleId = resource.PurchaseDatePermittedRoleId,
            HidePurchaseDate = Hide(resource.ShowPurchaseDateToOwner, resource.PurchaseDatePermittedRoleId),
            PurchaseDocumentNumber = resource.PurchaseDocumentNumber,
            ShowPurchaseDocumentNumberToOwner = resource.ShowPurchaseDocumentToOwner,
            PurchaseDocumentNumberPermittedRoleId = resource.PurchaseDocumentPermittedRoleId,
            HidePurchaseDocumentNumber = Hide(resource.ShowPurchaseDocumentToOwner, resource.PurchaseDocumentPermittedRoleId),
            InitialValue = resource.InitialValue,
            ShowInitialValueToOwner = resource.ShowInitialValueToOwner,
            InitialValuePermittedRoleId = resource.InitialValuePermittedRoleId,
            HideInitialValue = Hide(resource.ShowInitialValueToOwner, resource.InitialValuePermittedRoleId),
            AmortizationMethod = resource.AmortizationMethod,
            ShowAmortizationMethodToOwner = resource.ShowAmortizationMethodToOwner,
            AmortizationMethodPermittedRoleId = resource.AmortizationMethodPermittedRoleId,
            HideAmortizationMethod = Hide(resource.ShowAmortizationMethodToOwner, resource.AmortizationMethodPermittedRoleId),
            AnnualAmortizationRate = resource.AnnualAmortizationRate?.Value,
            ShowAnnualAmortizationRateToOwner = resource.ShowAnnualAmortizationRateToOwner,
            AnnualAmortizationRatePermittedRoleId = resource.AnnualAmortizationRatePermittedRoleId,
            HideAnnualAmortizationRate = Hide(resource.ShowAnnualAmortizationRateToOwner, resource.AnnualAmortizationRatePermittedRoleId),
            NetBookValue = resource.NetBookValue,
            ShowNetBookValueToOwner = resource.ShowNetBookValueToOwner,
            NetBookValuePermittedRoleId = resource.NetBookValuePermittedRoleId,
            HideNetBookValue = Hide(resource.ShowNetBookValueToOwner, resource.NetBookValuePermittedRoleId),
            EstimatedEndOfUse = resource.EstimatedEndOfUse,
            ShowEstimatedEndOfUseToOwner = resource.ShowEstimatedEndOfUseToOwner,
            EstimatedEndOfUsePermittedRoleId = resource.EstimatedEndOfUsePermittedRoleId,
            HideEstimatedEndOfUse = Hide(resource.ShowEstimatedEndOfUseToOwner, resource.EstimatedEndOfUsePermittedRoleId),
            TechnicalCondition = resource.TechnicalCondition,
            ShowTechnicalConditionToOwner = resource.ShowTechnicalConditionToOwner,
            TechnicalConditionPermittedRoleId = resource.TechnicalConditionPermittedRoleId,
            HideTechnicalCondition = Hide(resource.ShowTechnicalConditionToOwner, resource.TechnicalConditionPermittedRoleId),

            AdditionalResourceFieldValues = resource.Type.AdditionalResourceFields
                .Select(f => new AdditionalFieldValueViewModel(f.Id, f.Name,
                    resource.AdditionalResourceFieldValues.FirstOrDefault(v => v.FieldId == f.Id)?.Value,
                    f.ShowToOwner, f.PermittedRoleId))
                .ToList(),
            Transfers = transfers
                .Select(x => new ResourceTransferViewModel(x.Quantity, x.TransferorId, x.Transferor?.DisplayName,
                    x.OwnerId, x.Owner?.DisplayName, x.TransferDate, x.ReturnDate))
                .ToList(),
            Images = resource.Images.Select(x => GetImageUri(x.Id).ToString()).ToList(),
            UserResources = transfers
                .Select(x => new ResourceUserViewModel { Id = x.Id, OwnerId = x.OwnerId })
                .ToList()
        };

        // A missing resource gives null above, so a result here always wraps a filled model.
        return new ResourceQueryResult(model);
    }

    /// <summary>
    /// The model stores no document for a handover record, so none counts as uploaded.
    /// </summary>
    public Task<bool> IsMaterialResponsibilityDocumentUploadedAsync(int userResourceId, CancellationToken cancellationToken = default) =>
        Task.FromResult(false);
}
