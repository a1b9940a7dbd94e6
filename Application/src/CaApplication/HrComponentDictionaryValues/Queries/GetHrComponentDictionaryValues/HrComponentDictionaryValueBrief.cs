/*
 * Holds one dictionary value row as returned by the query: its id, text and description.
 */
namespace Application.CaApplication.HrComponentDictionaryValues.Queries.GetHrComponentDictionaryValues
{
    public class HrComponentDictionaryValueBrief
    {
        public int Id { get; set; }
        public string Value { get; set; }
        public string Description { get; set; }
    }
}
