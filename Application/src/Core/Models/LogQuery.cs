/*
 * Sort field, direction and paging values for querying logs.
 */
using Application.Extensions;

namespace Application.Core.Models;

public class LogQuery : IQueryObject
{
    public string SortBy { get; set; }
    public bool IsSortAscending { get; set; }
    /// <summary>
    /// Skip and Take give the page window; for example Skip 20 and Take 10 selects the third page
    /// of ten.
    /// </summary>
    public int Skip { get; set; }
    public int Take { get; set; }
}
