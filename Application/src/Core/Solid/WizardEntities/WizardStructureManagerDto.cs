/*
 * Extends the group-user DTO with GroupId and GroupName and with the workers listed in Users. The
 * constructor starts Users as an empty list, so it is not null on a new instance.
 */
using System.Collections.Generic;

namespace Application.Core.Solid.WizardEntities;

public class WizardStructureManagerDto : WizardStructureGroupUserDto
{
    public int GroupId { get; set; }
    public string GroupName { get; set; }

    public List<WizardStructureManagersWorkerDto> Users { get; set; }

    public WizardStructureManagerDto()
    {
        Users = new List<WizardStructureManagersWorkerDto>();
    }
}
