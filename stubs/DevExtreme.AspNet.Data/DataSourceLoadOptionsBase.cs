// Stand-in for the DevExtreme.AspNet.Data package (not served here): the load options that a
// DevExtreme data source sends (paging, sorting, filtering), written from the callers' use.
using System.Collections;

namespace DevExtreme.AspNet.Data;

public class DataSourceLoadOptionsBase
{
    public bool RequireTotalCount { get; set; }

    public int Skip { get; set; }

    public int Take { get; set; }

    public SortingInfo[] Sort { get; set; }

    /// <summary>Nested criteria: [field, op, value], [field, value], ["!", criteria] and groups of
    /// criteria joined by "and" / "or".</summary>
    public IList Filter { get; set; }

    public string[] PrimaryKey { get; set; }

    public bool? PaginateViaPrimaryKey { get; set; }
}

public class SortingInfo
{
    public string Selector { get; set; }

    public bool Desc { get; set; }
}
