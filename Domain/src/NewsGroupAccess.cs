/*
 * Grants one group access to one news post; the composite key allows each group at most once per
 * post.
 */
using Domain.Abstractions;
using Microsoft.EntityFrameworkCore;

namespace Domain
{
    [PrimaryKey(nameof(NewsId), nameof(GroupId))]
    public class NewsGroupAccess : GroupAccess
    {        
        public int NewsId { get; init; }
        public News News { get; init; }
    }
}
