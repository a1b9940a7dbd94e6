/*
 * Delegation sync settings: a definition id, an API URL, and past and future day counts.
 */
namespace Application.Controllers.Resources;

public class VDeskDelegationConfigurationDto
{
    public int? VDeskDelegationDefinitionId { get; set; }
    public string? VDeskApiUrl { get; set; }
    public int VDeskSyncPastDays { get; set; }
    public int VDeskSyncFutureDays { get; set; }
}
