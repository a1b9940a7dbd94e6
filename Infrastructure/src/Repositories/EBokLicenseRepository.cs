/*
 * Defines a license payload record and a group-import result that callers can only create through
 * its two factories: success with updated groups, or failure.
 */
using Domain;

namespace Infrastructure.Repositories;

public record EBokLicenseBody(DateTime LicenseEndDate, bool Enabled, string Licence);

public class ImportGroupResult
{
    public IEnumerable<Group> UpdatedGroups { get; set; }
    public bool IsSuccessfully { get; set; }

    private ImportGroupResult()
    {
        
    }

    public static ImportGroupResult Successfull(IEnumerable<Group> updated)
    {
        return new ImportGroupResult
        {
            UpdatedGroups = updated,
            IsSuccessfully = true
        };
    }

    /// <summary>
    /// UpdatedGroups is left null on failure.
    /// </summary>
    public static ImportGroupResult Error() => new ImportGroupResult{IsSuccessfully = false};
}
