/*
 * A keyed date used by PayrollValue's base, tax and ZUS period fields.
 */
namespace Domain;
public class PayrollValuePeriodDictionary
{
    public int Id { get; set; }
    public DateTime Period { get; set; }
}
