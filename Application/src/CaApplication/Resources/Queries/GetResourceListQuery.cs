/*
 * Has no members and a private constructor, so callers use the shared static Instance.
 */
using Application.CaApplication.Resources.DTO;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Resources.Queries;

public sealed record GetResourceListQuery : IQuery<IDictionary<string, List<ResourceListItem>>>
{
    private GetResourceListQuery()
    {
    }

    private static readonly GetResourceListQuery DefaultInstance = new();

    public static readonly GetResourceListQuery Instance = DefaultInstance;
}
