/*
 * A keyed text entry, which PayrollValue references through PeriodNameDictionaryId.
 */
namespace Domain;
public class PayrollValueDictionary
{
    public int Id { get; set; }
    public string Value { get; set; }
}
