/*
 * Copies the fields of a create-report command onto an existing Report in place, so the same
 * entity can be updated. Three text fields are trimmed, role accesses and group ids are rebuilt as
 * new child objects, and item rows are converted by partial methods that Mapperly implements.
 */
using Riok.Mapperly.Abstractions;
using Application.CaApplication.Reports;
using Application.CaApplication.Reports.Commands.CreateReport;
using Domain;

namespace Application.CaApplication.Mappings;

[Mapper]
public static partial class ReportMapper
{
    public static void ApplyUpdate(this Report target, CreateReportCommand source)
    {
        // A null command or report leaves everything untouched and throws nothing.
        if (source is null || target is null)
        {
            return;
        }
        //... altres propietats bàsiques ...
        target.Name = Trim(source.Name);
        target.Description = Trim(source.Description);
        target.Category = Trim(source.Category);
        target.Origin = source.Origin;
        target.Type = source.Type;
        target.Feature = source.Feature;
        target.SummaryType = source.SummaryType;
        target.UserFilter = source.UserFilter;
        // Accesses and groups are replaced outright, never merged; a null source list leaves an
        // empty collection.
        target.Accesses = MapAccesses(source.RoleAccesses);
        target.AccessGroups = MapAccessGroups(source.GroupIds);
        // Unlike accesses and groups, missing items set the target list to null rather than to an
        // empty list.
        if (source.Items != null)
        {
            target.Items = MapToListOfReportItem(source.Items);
        }
        else
        {
            target.Items = null;
        }
    }

    /// <summary>
    /// Null stays null; " Sales " becomes "Sales".
    /// </summary>
    private static string? Trim(string? value) => value?.Trim();

    private static ICollection<ReportAccessGroup> MapAccessGroups(ICollection<int>? groups)
    {
        if (groups is not null)
        {
            // Each group id becomes one ReportAccessGroup, so duplicate ids give duplicate
            // entries.
            return [.. groups.Select(g => new ReportAccessGroup(g))];
        }
        return [];
    }

    private static ICollection<ReportAccess> MapAccesses(ICollection<ReportAccessRoleItem>? accesses)
    {
        if (accesses is not null)
        {
            return [.. accesses.Select(x => new ReportAccess
            {
                RoleId = x.RoleId,
                AccessRoleType = x.AccessRoleType
            })];
        }
        return [];
    }

    /// <summary>
    /// Mapperly generates this body, reusing MapToReportItem for each row.
    /// </summary>
    private static partial List<ReportItem> MapToListOfReportItem(
        ICollection<CreateReportContainerRowItemBrief> source);

    [MapProperty(nameof(CreateReportContainerRowItemBrief.HrComponentId)
            , nameof(ReportItem.HrComponentId))]
    [MapProperty(nameof(CreateReportContainerRowItemBrief.HrComponentParentId)
            , nameof(ReportItem.HrComponentParentId))]
    private static partial ReportItem MapToReportItem(
            CreateReportContainerRowItemBrief source);
}
