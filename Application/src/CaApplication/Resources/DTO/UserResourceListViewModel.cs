/*
 * Groups resource list items under one owner's name and id; every member may be null.
 */
namespace Application.CaApplication.Resources.DTO;

using System.Collections.Generic;

public class UserResourceListViewModel
{
    public string? OwnerName { get; init; }

    public string? OwnerId { get; init; }

    public IEnumerable<UserResourceListItemViewModel>? Resources { get; init; }
}
