/*
 * Records a user's membership in a group. It keeps ERP-sourced and manually set worker and manager
 * flags separately, along with optional manager and deputy references and their ERP ids.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Domain;

public class ApplicationUserGroup
{
    [ForeignKey("ApplicationUser")] public string ApplicationUserId { get; set; }

    public ApplicationUser ApplicationUser { get; set; }

    public int GroupId { get; set; }

    public Group Group { get; set; }

    // from erp
    public bool WorkerErp { get; set; }

    public bool ManagerErp { get; set; }

    // manual
    public bool Worker { get; set; }

    public bool Manager { get; set; }

    [ForeignKey("ManagerId")] public ApplicationUser? ManagerRef { get; set; }
    public string? ManagerId { get; set; }

    [ForeignKey("DeputyId")] public ApplicationUser? DeputyRef { get; set; }
    public string? DeputyId { get; set; }

    public bool ManagerAssignedManually { get; set; }

    public int? UserErpId { get; set; }

    public int? ManagerErpId { get; set; }

    public int? DeputyErpId { get; set; }

    /// <summary>
    /// A user counts as a manager when either the manual flag or the ERP flag is set.
    /// </summary>
    public bool IsManager() => Manager || ManagerErp;
}
