/*
 * Gives a transport working-hours entry an integer Id.
 */
namespace Application.Core.Models.Dto;

public class MarkedTransportWorkingHoursModel : TransportWorkingHoursModel
{
    public int Id { get; set; }
}
