/*
 * Counts of added and updated objects and a total for an import.
 */
namespace Application.Core.Models;

public class ImportResponseModel
{
    public int AddedObjects { get; set; }
    public int UpdatedObjects { get; set; }
    public int Total { get; set; }
}
