// Stand-in for the DevExtreme.AspNet.Data package (not served here): the result of a load, sent as
// JSON {data, totalCount, groupCount, summary}.
using System.Collections;

namespace DevExtreme.AspNet.Data.ResponseModel;

public class LoadResult
{
    public IEnumerable data { get; set; }

    /// <summary>-1 when the options did not ask for it.</summary>
    public int totalCount { get; set; } = -1;

    public int groupCount { get; set; } = -1;

    public object[] summary { get; set; }
}
