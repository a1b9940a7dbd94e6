/*
 * Holds one HR component value for a user, with an optional start and end date. The three-argument
 * constructor turns raw strings into these fields.
 */
using System.Globalization;
using Domain.Common;
using Domain.Helpers;

namespace Application.Controllers.ViewModels;

public class HrComponentValue
{
    public string UserId { get; set; }
    public int HrComponentModelId { get; set; }
    public int? HrComponentModelParentId { get; set; }
    public string Value { get; set; }
    public UnixTimestamp? StartDate { get; set; }
    public UnixTimestamp? EndDate { get; set; }
    public string FromLanguage { get; set; }
    /// <summary>
    /// The parameterless constructor leaves every property at its default, so both dates stay null.
    /// </summary>
    public HrComponentValue()
    {

    }
    public HrComponentValue(
        string value, 
        string start, 
        string end)
    {
        // Surrounding whitespace is trimmed, and a null value stays null instead of becoming
        // empty.
        Value = value?.Trim();
        // A null or blank date leaves the property null. Otherwise the text must match yyyy-MM-dd
        // exactly, with a four-digit year and two-digit month and day, or ParseExact throws
        // FormatException.
        if (!string.IsNullOrWhiteSpace(start))
        {
            var startDateTime = System.DateTime.ParseExact(start, "yyyy-MM-dd", CultureInfo.InvariantCulture);
            StartDate = startDateTime.ToUnixTimestamp();
        }

        if (!string.IsNullOrWhiteSpace(end))
        {
            var endDateTime = System.DateTime.ParseExact(end, "yyyy-MM-dd", CultureInfo.InvariantCulture);
            EndDate = endDateTime.ToUnixTimestamp();
        }
    }
}
