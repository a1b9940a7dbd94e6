using System.ComponentModel.DataAnnotations;
using Domain.Enums;

namespace Domain;

/// <summary>
/// HR event type per company, tied to the ERP by ErpId. Name and Shortcut are required and limited
/// to 254 characters.
/// </summary>
public class HrEventDefinition
{
    public int Id { get; set; }
    public int ErpId { get; set; }
    [Required] [StringLength(254)] public string Name { get; set; }

    public string? Description { get; set; }

    [Required] [StringLength(254)] public string Shortcut { get; set; }

    public Guid CompanyId { get; set; }
    public Company Company { get; set; }

    public R2HrEventType R2EventType { get; set; }

    public ICollection<HrEventDefinitionConflict> Conflicts { get; set; } = new List<HrEventDefinitionConflict>();

    public bool Disabled { get; set; }
    public bool History { get; set; }
    public bool? WizardVisible { get; set; }

    /// <summary>
    /// A new HR element of the company for this event, tied to the ERP element by the event's ErpId.
    /// </summary>
    public HrComponentModel CreateHrComponentModel(Guid companyId) => new(companyId, Name) { ElementId = ErpId };
}
