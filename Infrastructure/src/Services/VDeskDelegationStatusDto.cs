namespace Infrastructure.Services;

/// <summary>
/// One business trip as the V-Desk API lists it; dates come as text and are read by
/// VDeskDateParser.
/// </summary>
public class VDeskDelegationStatusDto
{
    public int VdeskID { get; set; }
    public string Status { get; set; }
    public string User { get; set; }
    public string StartDate { get; set; }
    public string EndDate { get; set; }
    public string Number { get; set; }
    public string Description { get; set; }
}
