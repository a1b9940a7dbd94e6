using Application.Abstractions;
using Application.Core;
using Application.Core.Configuration;
using Application.CaApplication.Resources;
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

    private readonly Uri _apiUriBuilder;

    public ResourceService(
        IAppDbContext context,
        IMemoryCache memoryCache,
        IUserRepository userRepository,
        IOptions<BackgroundTaskOptions> configuration)
    {
        _context = context;
        _memoryCache = memoryCache;
        _userRepository = userRepository;

        _apiUriBuilder = new Uri(configuration.Value.EPracownikApiPath);
    }

    public Result TransferToWorker(Resource resource, in int quantity, UserResource userResource)
    {
        Result u = resource.TransferToWorker(quantity);
        Result f = userResource.TransferToWorker(quantity);

        if (u.Succeeded && f.Succeeded)
        {
            return Result.Success();
        }
        else
        {
            return Result.Failure(u.Errors.Concat(f.Errors));
        }
    }

    public Result TransferFromWorker(IEnumerable<UserResource> userResources, in int quantity, Resource resource)
    {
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
        var result = await _context.Applications
            .AsNoTracking()
            .Select(x => new
            {
                CompanyId = x.Category.CompanyId,
                ResourceOperationType = x.ResourceOperationType,
                ResourcesThatCanSkipRestriction = x.ResourcesSkippingApplicationRequirement.Select(r => r.Id),
            })
            .FirstOrDefaultAsync(x => x.CompanyId == companyId && x.ResourceOperationType == operationType, cancellationToken);

        return result?.ResourcesThatCanSkipRestriction.Contains(resource?.Id ?? 0) ?? true;
    }

    public async ValueTask<bool> CanUserSeeAdditionalFieldAsync(int fieldId, string userId, Guid companyId, int? resourceId = null, CancellationToken cancellationToken = default)
    {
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
            if (resourceId.HasValue && await _context.UserResources.AnyAsync(x => x.ResourceId == resourceId, cancellationToken) && field.ShowToOwner)
            {
                return true;
            }

            if (field.PermittedRoleId.HasValue)
            {
                if (_userRepository.HasUserRole(companyId, userId, field.PermittedRoleId.Value))
                {
                    return true;
                }
            }
        }

        return false;
    }

    public bool HidePredefinedField(string userId, Guid companyId, bool isOwner, bool showToOwner, int? permittedRoleId)
    {
        if (isOwner && showToOwner)
        {
            return false;
        }

        if (permittedRoleId.HasValue)
        {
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
}
