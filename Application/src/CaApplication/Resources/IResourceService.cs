using Application.CaApplication.Resources.DTO;
using Application.CaApplication.Resources.Queries;
using Domain;
using Domain.Common;
using Domain.Enums;

namespace Application.CaApplication.Resources;

public interface IResourceService
{
    /// <summary>
    /// Quantity is passed by read-only reference; failures come back as a Result.
    /// </summary>
    Result TransferToWorker(Resource resource, in int quantity, UserResource userResource);

    /// <summary>
    /// Draws the quantity from one or more worker holdings back into the resource.
    /// </summary>
    Result TransferFromWorker(IEnumerable<UserResource> userResources, in int quantity, Resource resource);

    Result RemoveFromWorker(IEnumerable<UserResource> userResources, in int quantity, Resource resource);

    Task<bool> CanCreateUsingDirectRequestAsync(ResourceOperationType operationType, Guid companyId,
        Resource resource = null, CancellationToken cancellationToken = default);

    /// <summary>
    /// A null resourceId checks the field without tying it to a specific resource.
    /// </summary>
    ValueTask<bool> CanUserSeeAdditionalFieldAsync(int fieldId, string userId, Guid companyId, int? resourceId = null,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// True means the field is hidden; isOwner and showToOwner let owners see it regardless of
    /// permittedRoleId.
    /// </summary>
    bool HidePredefinedField(string userId, Guid companyId, bool isOwner, bool showToOwner, int? permittedRoleId);

    public Uri GetImageUri(int imageId);

    /// <summary>
    /// The resource with its type, field values, images and handover records, or null when the id
    /// matches none; an OwnerId limits the handover records to that owner.
    /// </summary>
    Task<ResourceQueryResult?> QueryAsync(GetResourceByIdQuery query, CancellationToken cancellationToken = default);

    Task<bool> IsMaterialResponsibilityDocumentUploadedAsync(int userResourceId, CancellationToken cancellationToken = default);
}
