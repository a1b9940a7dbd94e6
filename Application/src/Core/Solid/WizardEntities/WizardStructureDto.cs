/*
 * Holds the wizard's organization structure as groups and managers. The constructor starts both
 * lists empty rather than null, so callers can add items without a null check.
 */
using System.Collections.Generic;

namespace Application.Core.Solid.WizardEntities;

public class WizardStructureDto
{
    public List<WizardStructureGroupDto> Groups { get; set; }
    public List<WizardStructureManagerDto> Managers { get; set; }

    public WizardStructureDto()
    {
        Groups = new List<WizardStructureGroupDto>();
        Managers = new List<WizardStructureManagerDto>();
    }
}
