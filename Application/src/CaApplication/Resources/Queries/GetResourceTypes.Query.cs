/*
 * Query carrying a Name, answered with a ResourceTypeGroupsResponse.
 */
using Application.CaWebAPI.Resources;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Resources.Queries;

public record GetResourceTypesQuery(
    string Name) : IQuery<ResourceTypeGroupsResponse>;
