using DevExtreme.AspNet.Data;

namespace Application.DevExtreme;

/// <summary>
/// Defaults that the grid endpoints set on the load options before loading.
/// </summary>
public static class DxSettings
{
    /// <summary>
    /// Sorts by <paramref name="sortField"/> when the request sends no sort and pages by
    /// <paramref name="primaryKey"/>; a calendar view loads without the total count.
    /// </summary>
    public static void DxFillLoadOptions(DataSourceLoadOptions loadOptions, bool calendarView, string sortField, bool sortDesc, string primaryKey)
    {
        loadOptions.RequireTotalCount = !calendarView;
        loadOptions.PrimaryKey = new[] { primaryKey };
        loadOptions.PaginateViaPrimaryKey = true;
        if (loadOptions.Sort is null || loadOptions.Sort.Length == 0)
            loadOptions.Sort = new[] { new SortingInfo { Selector = sortField, Desc = sortDesc } };
    }
}
