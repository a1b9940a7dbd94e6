/*
 * Named dictionary whose Values are HrComponentDictionaryValue rows pointing back through
 * HrComponentDictionaryId. Values starts empty, and the parameterless constructor leaves Name
 * unset.
 */
using System.ComponentModel.DataAnnotations;

namespace Domain;

public class HrComponentDictionary
{
    public int Id { get; set; }

    [Required]
    public string Name { get; set; }

    public HrComponentModel HrComponentModel { get; set; }

    public ICollection<HrComponentDictionaryValue> Values { get; set; } = new List<HrComponentDictionaryValue>();

    public HrComponentDictionary()
    {

    }

    public HrComponentDictionary(string name)
    {
        Name = name;
    }
}
