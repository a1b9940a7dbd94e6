/*
 * Holds the data returned for one element of a schedule configuration: its ids, name, value type,
 * default value, optional and time validation flags, and its dictionary values and role entries.
 * The two lists start empty, so readers never see null there.
 */
using Domain.ApplicationModel;
using Domain.Hr;

namespace Application.CaApplication.WorkTimeScheduleConfigurations.Queries.GetWorkTimeScheduleConfiguration;

public class WorkTimeScheduleConfigurationElementBrief
{
    public int Id { get; init; }
    public int? ElementId { get; init; }
    public int? ParentId { get; init; }
    public bool TimeValidate { get; set; }
    public string? ElementName { get; init; }
    public ComponentValueType ValueType { get; set; }
    public int? DefaultValueElementId { get; init; }
    public int? DefaultValueParentId { get; set; }
    public bool Optional { get; init; }
    public bool AllowQuickDictElementAdd { get; set; }
    public List<WorkTimeScheduleConfigurationDictionaryValueBrief> DictionaryValues { get; set; } = [];
    public List<WorkTimeScheduleConfigurationRoleBrief> Roles { get; set; } = [];
}

public class WorkTimeScheduleConfigurationRoleBrief
{
    public int Id { get; set; }
    public ApplicationRoleHrComponentModelSource Source { get; set; }
}
