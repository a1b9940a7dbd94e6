/*
 * Carries several values for one HR component and user, with an optional date range, as id, key
 * and value pairs.
 */
using Domain;
using Domain.Common;

namespace Application.Controllers.ViewModels;

public class CreateHrComponentValueViewModel
{
    public int HrComponentId { get; set; }
    public string UserId { get; set; }
    public UnixTimestamp? StartDate { get; set; }
    public UnixTimestamp? EndDate { get; set; }
    [StringValidator]
    public string FromLanguage { get; set; }
    public string Guid { get; set; }
    public ICollection<HrComponentValuePair> Values { get; set; }

    public CreateHrComponentValueViewModel()
    {
        // Values starts empty, so a new instance can be filled with Add straight away.
        Values = new List<HrComponentValuePair>();
    }
}

public class HrComponentValuePair
{
    public int Id { get; set; }
    public string Key { get; set; }
    public string Value { get; set; }

    /// <summary>
    /// The parameterless constructor leaves Id at zero and Key and Value null.
    /// </summary>
    public HrComponentValuePair()
    {
        
    }

    /// <summary>
    /// This constructor sets only Id and Value, so Key stays null.
    /// </summary>
    public HrComponentValuePair(int id, string value)
    {
        Id = id;
        Value = value;
    }
}
