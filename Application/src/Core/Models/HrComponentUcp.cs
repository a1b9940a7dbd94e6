/*
 * Links an HR component model to the time of its last synchronisation, which stays null until one
 * is recorded.
 */
namespace Application.Core.Models;

public class HrComponentUcp
{
    public int Id { get; set; }
    public int HrComponentModelId { get; set; }
    public Domain.HrComponentModel HrComponentModel { get; set; }
    public DateTime? LastSynchronization { get; set; }
}
