namespace Application.Core.Models;

/// <summary>
/// Helper class that holds own assembly and total count of items from database
/// </summary>
/// <typeparam name="T"></typeparam>
public class QueryResult<T>
{
    /// <summary>
    /// Total count of items in database with context
    /// </summary>
    public int TotalCount { get; set; }

    /// <summary>
    /// Items from database
    /// </summary>
    public IEnumerable<T> Items { get; set; }
}
