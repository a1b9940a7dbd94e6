using System.ComponentModel.DataAnnotations;

namespace Domain;
public class PayrollValue
{
    public int Id { get; set; }
    [Required]
    public string UserId { get; set; }
    public ApplicationUser User { get; set; }
    public int ComponentModelId { get; set; }
    public HrComponentModel ComponentModel { get; set; }
    public Guid CompanyId { get; set; }
    public Company Company { get; set; }
    public double Value { get; set; }
    /// <summary>
    /// PeriodId has no navigation property here, unlike the period dictionaries below.
    /// </summary>
    public int PeriodId { get; set; }
    /// <summary>
    /// Informuje czy wartością jest wprowadzona wartość czy wartość obliczeniowa
    /// </summary>
    public int PeriodNameDictionaryId { get; set; }
    /// <summary>
    /// Informuje czy wartością jest wprowadzona wartość czy wartość obliczeniowa
    /// </summary>
    public PayrollValueDictionary PeriodNameDictionary { get; set; }
    /// <summary>
    /// Data poczatkowa wyliczonego okresu dla którego wyliczono wartość
    /// </summary>
    public int BasePeriodDateId { get; set; }
    /// <summary>
    /// Data poczatkowa wyliczonego okresu dla którego wyliczono wartość
    /// </summary>
    public PayrollValuePeriodDictionary BasePeriodDate { get; set; }
    /// <summary>
    /// Data poczatkowa wyliczonego okresu dla którego wyliczono wartość
    /// </summary>
    public int TaxPeriodDateId { get; set; }
    /// <summary>
    /// Data poczatkowa wyliczonego okresu dla którego wyliczono wartość
    /// </summary>
    public PayrollValuePeriodDictionary? TaxPeriodDate { get; set; }
    /// <summary>
    /// Data poczatkowa wyliczonego okresu dla którego wyliczono wartość
    /// </summary>
    public int ZusPeriodDateId { get; set; }
    /// <summary>
    /// Data poczatkowa wyliczonego okresu dla którego wyliczono wartość
    /// </summary>
    public PayrollValuePeriodDictionary ZusPeriodDate { get; set; }
    public DateTime LastModifiedDate { get; set; }
    /// <summary>
    /// Only the constructor sets LastModifiedDate, to local time; later edits do not refresh it
    /// here.
    /// </summary>
    public PayrollValue()
    {
        LastModifiedDate = DateTime.Now;
    }

    public int? CompanyStructureId { get; set; }
    public int Month { get; set; }
    public int Year { get; set; }
    /// <summary>
    /// Date range of a value that belongs to no month (Month and Year 0).
    /// </summary>
    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }
}
