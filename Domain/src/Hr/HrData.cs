/*
 * Holds one HR value for an employee and a component, with an optional start and finish and an
 * operation type. The full constructor normalises a dotted day-month-year value into
 * year-month-day text before storing it.
 */
using Domain.Enums;
using System.Globalization;

namespace Domain.Hr;

public class HRData {

    public int LanreRexId { get; set; }
    public int EmployeeId { get; set; }
    public string? ParentComponentName { get; set; }
    public string? ComponentName { get; set; }
    public int DataIndex { get; set; }
    public DateTime? Start { get; set; }
    public DateTime? Finish { get; set; }
    public string? Value { get; set; }
    public HrDataOperationType OperationType { get; set; }
    public int? R2Id { get; set; }

    public HRData() { }
    /// <summary>
    /// r2Id is optional and stays null when the caller leaves it out.
    /// </summary>
    public HRData(
        int lanreRexId,
        int employeeId,
        DateTime? start,
        DateTime? finish,
        string value,
        string componentName,
        string parentComponentName,
        int dataIndex,
        HrDataOperationType hrDataOperationType,
        int? r2Id = default) {
            LanreRexId = lanreRexId;
        ParentComponentName = parentComponentName;
        ComponentName = componentName;
        DataIndex = dataIndex;
        EmployeeId = employeeId;
        Start = start;
        Finish = finish;
        // Only this path normalises the value. The parameterless constructor and the property
        // setters store text as given.
        Value = FormatValue(value);
        OperationType = hrDataOperationType;
        R2Id= r2Id;
    }

    /// <summary>
    /// Text that parses exactly as dd.MM.yyyy is rewritten as yyyy-MM-dd. Anything else is returned
    /// unchanged, including null, empty text, an impossible day such as 31.02, or a single-digit
    /// day.
    /// </summary>
    private static string? FormatValue(string? value) {
        if (DateTime.TryParseExact(
            value,
            "dd.MM.yyyy",
            CultureInfo.InvariantCulture,
            DateTimeStyles.None,
            out var result)) {

            return result.ToString("yyyy-MM-dd");
        }

        return value;
    }
}
