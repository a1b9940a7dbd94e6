/*
 * One dictionary-list row: a component, plus its parent group when it has one.
 */
namespace Application.CaApplication.HrComponent.Queries.GetHrComponentDictionaries;

public class HrComponentDictionaryBrief
{
    public int Id { get; set; }
    public string Name { get; set; }
    public int? ParentId { get; set; }
    public string ParentName { get; set; }
}
