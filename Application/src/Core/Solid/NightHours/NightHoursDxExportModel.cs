/*
 * Holds a list of string ids, initialised empty rather than null.
 */
namespace Application.Core.Solid.NightHours;

public class NightHoursDxExportModel
{
    public List<string> Ids { get; set; } = [];
}
