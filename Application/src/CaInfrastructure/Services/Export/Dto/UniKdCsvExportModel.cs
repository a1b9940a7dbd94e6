/*
 * Holds one row of the UniKd CSV export, with every column nullable so an unknown value can stay
 * empty. UniKdExportHelper produces the values for the coded columns.
 */
namespace Application.CaInfrastructure.Services.Export.Dto;

public class UniKdCsvExportModel
{
    public string? Group { get; set; }

    public string? FirstName { get; set; }

    public string? LastName { get; set; }

    /// <summary>
    /// Holds a single letter as produced by ParseGender: 'M', or 'K' for anything else.
    /// </summary>
    public char? Gender { get; set; }

    public string? IdNumber { get; set; }

    public string? Pesel { get; set; }

    public string? HrNumber { get; set; }

    /// <summary>
    /// Holds 'F' or 'U' as produced by ParseWorkerType, or null when the text matched neither.
    /// </summary>
    public char? WorkerType { get; set; }

    public string? Email { get; set; }

    public string? City { get; set; }

    public string? Street { get; set; }

    public string? Phone { get; set; }

    public string? BirthDate { get; set; }

    public string? HireDate { get; set; }

    public string? ExpirationDate { get; set; }

    public string? CardNumber { get; set; }

    public string? CardNumberOperation { get; set; }

    /// <summary>
    /// Holds a profile name from ComputeUniKdProfile, which is null when the location or codes are
    /// missing.
    /// </summary>
    public string? Profile { get; set; }

    public string? Operation { get; set; }

    public string? Action { get; set; }
}
