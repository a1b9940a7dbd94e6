using Domain;
using Domain.Abstractions;
using System.Collections.Generic;

namespace Application.Core.Models.Dto;

public class ApplicationUserStructureDto
{
    public string Id { get; set; }
    public string DisplayName { get; set; }
    public ApplicationUserCompanyStructureDto Company { get; set; }
    public ICollection<ApplicationUserRoleStructureDto> Roles { get; set; }
    public ICollection<ApplicationUserGroupStructureDto> Groups { get; set; }

    /// <summary>
    /// The collections start empty so callers can add to them without checking for null.
    /// </summary>
    public ApplicationUserStructureDto()
    {
        Roles = [];
        Groups = [];
    }

    /// <summary>
    /// A user can edit their own entries and those of the employees they directly manage.
    /// </summary>
    public bool CanEdit(ApplicationUserStructureDto user)
    {
        return user != null && (user.Id == Id || user.Company?.ManagerId == Id);
    }
}
