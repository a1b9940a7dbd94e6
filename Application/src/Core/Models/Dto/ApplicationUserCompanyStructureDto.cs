/*
 * Holds a user's manager Id, a disabled flag and the deputy assignments, with Deputies starting
 * empty.
 */
using System.Collections.Generic;

namespace Application.Core.Models.Dto;

public class ApplicationUserCompanyStructureDto
{
    public string ManagerId { get; set; }
    public bool Disabled { get; set; }
    public ICollection<ApplicationUserDeputyStructureDto> Deputies { get; set; }

    public ApplicationUserCompanyStructureDto()
    {
        Deputies = [];
    }
}
