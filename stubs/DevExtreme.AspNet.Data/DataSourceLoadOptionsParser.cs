// Stand-in for the DevExtreme.AspNet.Data package (not served here): reads the load options from
// the query keys a DevExtreme data source sends (skip, take, requireTotalCount, sort, filter; sort
// and filter as JSON).
using System.Globalization;
using System.Text.Json;

namespace DevExtreme.AspNet.Data.Helpers;

public static class DataSourceLoadOptionsParser
{
    /// <summary>
    /// Only skip, take, requireTotalCount, sort and filter are read here. The DevExtreme parser
    /// also reads keys such as group, select, totalSummary and groupSummary.
    /// </summary>
    public static void Parse(DataSourceLoadOptionsBase loadOptions, Func<string, string> valueSource)
    {
        var skip = valueSource("skip");
        if (!string.IsNullOrEmpty(skip))
            loadOptions.Skip = int.Parse(skip, CultureInfo.InvariantCulture);

        var take = valueSource("take");
        if (!string.IsNullOrEmpty(take))
            loadOptions.Take = int.Parse(take, CultureInfo.InvariantCulture);

        var requireTotalCount = valueSource("requireTotalCount");
        if (!string.IsNullOrEmpty(requireTotalCount))
            loadOptions.RequireTotalCount = Convert.ToBoolean(requireTotalCount);

        var sort = valueSource("sort");
        if (!string.IsNullOrEmpty(sort))
            loadOptions.Sort = ParseSort(sort);

        var filter = valueSource("filter");
        if (!string.IsNullOrEmpty(filter))
        {
            using var document = JsonDocument.Parse(filter);
            loadOptions.Filter = JsonValues.ToValue(document.RootElement) as List<object>;
        }
    }

    private static SortingInfo[] ParseSort(string json)
    {
        using var document = JsonDocument.Parse(json);
        var items = document.RootElement.ValueKind == JsonValueKind.Array
            ? document.RootElement.EnumerateArray().ToList()
            : new List<JsonElement> { document.RootElement };

        // An entry is either {selector, desc} or a bare selector.
        return items.Select(item =>
        {
            if (item.ValueKind == JsonValueKind.String)
                return new SortingInfo { Selector = item.GetString() };

            var info = new SortingInfo();
            foreach (var property in item.EnumerateObject())
            {
                if (property.Name.Equals("selector", StringComparison.OrdinalIgnoreCase))
                    info.Selector = property.Value.GetString();
                else if (property.Name.Equals("desc", StringComparison.OrdinalIgnoreCase))
                    info.Desc = property.Value.ValueKind == JsonValueKind.True;
            }
            return info;
        }).ToArray();
    }
}

internal static class JsonValues
{
    /// <summary>Turns a JSON element into lists, strings, numbers, booleans and nulls.</summary>
    public static object ToValue(JsonElement element) => element.ValueKind switch
    {
        JsonValueKind.Array => element.EnumerateArray().Select(ToValue).ToList(),
        JsonValueKind.String => element.GetString(),
        JsonValueKind.Number => element.TryGetInt64(out var l) ? l : element.GetDouble(),
        JsonValueKind.True => true,
        JsonValueKind.False => false,
        JsonValueKind.Object => element.GetRawText(),
        _ => null
    };
}
