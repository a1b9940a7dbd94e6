/*
 * Id and display text pair for dictionary values and parent groups.
 */
namespace Application.CaApplication.HrComponent.Queries.GetHrComponentDictionaries;

public class HrComponentDictionaryValueBrief
{
    public int Id { get; set; }
    public string Value { get; set; }
}
