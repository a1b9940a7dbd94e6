/*
 * Carries the ids to prepare for export; the list starts empty rather than null.
 */
namespace Application.Core.Repositories.Overtimes;

public class PrepareToExportModel
{
    public List<int> Ids { get; set; } = new List<int>();
}
