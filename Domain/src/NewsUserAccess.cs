/*
 * Grants one user access to one news post, at most once per post because of the composite key.
 */
using Domain.Abstractions;
using Microsoft.EntityFrameworkCore;

namespace Domain;

[PrimaryKey(nameof(NewsId), nameof(UserId))]
public class NewsUserAccess : UserAccessReference
{
    public int NewsId { get; init; }
    public News News { get; init; }
}
