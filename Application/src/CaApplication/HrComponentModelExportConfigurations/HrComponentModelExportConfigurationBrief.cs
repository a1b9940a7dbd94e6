/*
 * Carries one top-level component id and the ids of its exported children.
 */
namespace Application.CaApplication.HrComponentModelExportConfigurations;

public class HrComponentModelExportConfigurationBrief
{
    public int HrComponentModelId { get; set; }
    public IEnumerable<int> ChildrenIds { get; set; } = new List<int>();
}
