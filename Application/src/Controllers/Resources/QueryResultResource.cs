/*
 * Generic page of results, with a total count alongside the items returned.
 */
using System.Collections.Generic;

namespace Application.Controllers.Resources;

public class QueryResultResource<T>
{
    public int             TotalCount { get; set; }
    public IEnumerable<T> Items      { get; set; }
}
