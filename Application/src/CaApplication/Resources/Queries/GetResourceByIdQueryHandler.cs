/*
 * Loads one resource through the resource service and checks it against the caller's company and
 * permissions before returning it. A resource from another company gives the same not-found
 * failure as a missing one. A caller who may not see all resources must own at least one of its
 * user-resource entries. The returned view model gets its type name and a per-entry flag telling
 * whether a material responsibility document was uploaded. It also gets one flat list of every
 * entry's additional values.
 */
using System.Net;
using Application.Abstractions;
using Application.CaApplication.Resources.DTO;
using Domain.Common;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Resources.Queries;

public sealed class GetResourceByIdQueryHandler(
    IAppDbContext context,
    ICurrentUserService currentUserService,
    IResourceService resourceService)
    : IQueryHandler<GetResourceByIdQuery, ResourceViewModel>
{
    public async Task<Result<ResourceViewModel>> Handle(GetResourceByIdQuery request, CancellationToken cancellationToken)
    {
        var companyId = currentUserService.GetCompanyIdOrThrow();
        var resourceResult = await resourceService.QueryAsync(request);
        if (resourceResult is null)
            return Result<ResourceViewModel>.Failure(["Resource not found."], HttpStatusCode.NotFound);

        // Answering not-found here, not forbidden, means a caller cannot tell another company's
        // resource apart from one that does not exist.
        if (resourceResult.ResourceViewModel.CompanyId != companyId)
            return Result<ResourceViewModel>.Failure(["Resource not found."], HttpStatusCode.NotFound);

        var userId = currentUserService.UserId;
        // Ownership is matched on OwnerId against the current user, so holding any one entry is
        // enough to view the whole resource.
        if (!currentUserService.ShowAllResources() && !resourceResult.ResourceViewModel.UserResources.Any(x => x.OwnerId == userId))
            return Result<ResourceViewModel>.Failure(["You do not have permission to view this resource."], HttpStatusCode.Forbidden);

        var viewModel = resourceResult.ResourceViewModel;
        viewModel.TypeName = resourceResult.ResourceViewModel.Type?.Name;
        if (resourceResult.ResourceViewModel.UserResources is not null)
        {
            var additionalFields = new List<AdditionalFieldValueViewModel>();
            foreach (var userResource in resourceResult.ResourceViewModel.UserResources)
            {
                // Each entry costs one awaited service call, made one after another.
                userResource.IsMaterialResponsibilityDocumentUploaded =
                    await resourceService.IsMaterialResponsibilityDocumentUploadedAsync(userResource.Id, cancellationToken);

                if (userResource.AdditionalValues is null || userResource.AdditionalValues.Count == 0)
                    continue;

                foreach (var additionalValue in userResource.AdditionalValues)
                {
                    additionalFields.Add(additionalValue);
                }
            }

            // For example, two entries holding two values and none yield a list of two values, in
            // entry order.
            viewModel.TransferredAdditionalValues = additionalFields.ToList();
        }

        return Result<ResourceViewModel>.Success(viewModel);
    }
}
