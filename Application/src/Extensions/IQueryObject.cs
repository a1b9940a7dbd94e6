// ReSharper disable All

using System.Linq.Expressions;

namespace Application.Extensions;

/// <summary>
/// Paging and sorting settings: a sort key, a direction flag, and skip and take counts.
/// </summary>
public interface IQueryObject
{
    string SortBy { get; set; }
    bool IsSortAscending { get; set; }
    int Skip { get; set; }
    int Take { get; set; }
}
