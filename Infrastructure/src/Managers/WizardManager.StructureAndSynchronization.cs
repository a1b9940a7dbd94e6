/*
 * Builds a read-only view of a wizard's company structure: its groups with members, and its
 * managers with the employees assigned to them. Both public methods first look up the wizard and
 * throw WizardNotFoundException when it does not exist. Groups come from one database query.
 * Managers and their workers are assembled in memory from two separate loads of group memberships
 * and company employees.
 */
using Microsoft.EntityFrameworkCore;
using Application.Core.Solid.WizardEntities;
using Domain;

namespace Infrastructure.Managers;

internal sealed partial class WizardManager : IWizardManager
{
    public async Task<WizardStructureDto> GetWizardStructure(int wizardId)
    {
        // Only Id and CompanyId are projected. An unknown id yields null, which leads to the
        // exception below.
        var wizard = await cre.Wizards
            .Select(c => new { c.Id, c.CompanyId })
            .FirstOrDefaultAsync(c => c.Id == wizardId);

        if(wizard == null)
        {
            throw new WizardNotFoundException();
        }

        var dto = new WizardStructureDto();

        // A member counts as removable only when neither ERP flag is set. For example, ManagerErp
        // false with WorkerErp true gives CanDeleteFromGroup false.
        dto.Groups = await cre.Groups
            .Where(group => group.CompanyId == wizard.CompanyId)
            .Select(group => new WizardStructureGroupDto
            {
                Id = group.Id,
                Name = group.Name,
                Users = group.Users.Select(u => new WizardStructureGroupUserDto
                {
                    Id = u.ApplicationUserId,
                    DisplayName = u.ApplicationUser.DisplayName,
                    CanDeleteFromGroup = !u.ManagerErp && !u.WorkerErp
                })
                .OrderBy(c => c.DisplayName)
                .ToList()
            })
            .OrderBy(c => c.Name)
        .ToListAsync();

        // This load and the employee load are materialized, so the manager assembly below runs as
        // LINQ to Objects.
        var groupUsers = await cre.ApplicationUserGroup
        .Where(c => c.Group.CompanyId == wizard.CompanyId)
        .Select(c => new
        {
            c.ManagerId,
            c.Manager,
            c.ManagerErp,
            c.GroupId,
            GroupName = c.Group.Name,
            DisplayName = c.ApplicationUser.DisplayName,
            ApplicationUserId = c.ApplicationUserId
        })
        .ToListAsync();

        var employees = await cre.ApplicationUserCompany
        .Where(c => c.CompanyId == wizard.CompanyId)
        .Select(c => new
        {
            ApplicationUserId = c.ApplicationUserId,
            ManagerId = c.ManagerId,
            ManagerAssignedManually = c.ManagerAssignedManually,
            DisplayName = c.ApplicationUser.DisplayName
        })
        .ToListAsync();

        // A user who is a manager in two groups appears once. GroupBy keeps the first membership,
        // so GroupId and GroupName come from it, and the query sets no order deciding which comes
        // first.
        dto.Managers = groupUsers
            .Where(g => g.Manager || g.ManagerErp)
            .Select(g => new WizardStructureManagerDto
            {
                Id = g.ApplicationUserId,
                DisplayName = g.DisplayName,
                GroupId = g.GroupId,
                GroupName = g.GroupName
            })
        .GroupBy(c => c.Id)
        .Select(c => c.First())
        .OrderBy(c => c.DisplayName)
        .ToList();

        foreach (var manager in dto.Managers)
        {
            // Workers are matched by the company-level ManagerId rather than group membership, and
            // they take the manager's group fields. Removal is allowed only when the manager was
            // assigned manually.
            manager.Users = employees
                .Where(c => c.ManagerId == manager.Id)
                .Select(g => new WizardStructureManagersWorkerDto
                {
                    Id = g.ApplicationUserId,
                    DisplayName = g.DisplayName,
                    GroupId = manager.GroupId,
                    GroupName = manager.GroupName,
                    CanDeleteFromGroup = g.ManagerAssignedManually

                })
                .GroupBy(c => c.Id)
                .Select(c => c.First())
                .OrderBy(c => c.DisplayName)
                .ToList();
        }

        return dto;
    }

    /// <summary>
    /// Checks that the wizard exists, then returns a new DTO without reading any company data.
    /// </summary>
    public async Task<WizardSynchronizationDto> Synchronization(int wizardId)
    {
        var wizard = await cre.Wizards
            .Select(c => new { c.Id, c.CompanyId })
            .FirstOrDefaultAsync(c => c.Id == wizardId);

        if (wizard == null)
        {
            throw new WizardNotFoundException();
        }

        return new WizardSynchronizationDto();
    }
}
