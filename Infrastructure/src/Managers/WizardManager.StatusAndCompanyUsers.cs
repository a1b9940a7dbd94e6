/*
 * Looks up a wizard's company id and uses it to query other managers. GetStatus returns the newest
 * cached synchronization log entry for the company. GetUsersByCompany builds the company's user
 * list, narrowed to workers with no manager link when a managerId is given. Both methods first
 * read only Id and CompanyId for the wizard. A missing wizard makes GetStatus throw
 * WizardNotFoundException, while FirstAsync in GetUsersByCompany throws InvalidOperationException
 * instead.
 */
using Application.Core.Solid.WizardEntities;
using AutoMapper;
using Domain;
using Microsoft.EntityFrameworkCore;
using Persistence;
using System.Text.RegularExpressions;

namespace Infrastructure.Managers
{
    internal sealed partial class WizardManager : IWizardManager
    {   
        public async Task<WizardSynchronizationDto> GetStatus(int wizardId)
        {
            var wizard = await _dbContext.Wizards
                .Select(c => new
                {
                    Id = c.Id,
                    CompanyId = c.CompanyId
                })
                .FirstOrDefaultAsync(c => c.Id == wizardId);

            if (wizard == null)
            {
                throw new WizardNotFoundException();
            }

            // Only logs whose source is "synchronization" count, with Delete and Update operations
            // left out. The newest by DateTime wins, and the default value is returned when no log
            // matches.
            return _logManager.GetLogsFromCache(wizard.CompanyId)
                .Where(log => log.Source == "synchronization")
                .Where(log => log.OperationType != OperationType.Delete && log.OperationType != OperationType.Update)
                .OrderByDescending(log => log.DateTime)
                .Select(log => new WizardSynchronizationDto
                {
                    OperationType = log.OperationType,
                    StackTrace = log.StackTrace,
                    Status = log.Status
                })
                .FirstOrDefault();
        }

        public async Task<List<WizardStructureGroupUserDto>> GetUsersByCompany(int wizardId, string managerId)
        {
          var wizard = await _dbContext.Wizards
                .Select(c => new
                {
                    Id = c.Id,
                    CompanyId = c.CompanyId
                })
                .FirstAsync(c => c.Id == wizardId);

            // Group rows are restricted to the wizard's company, leaving out managerId's own rows.
            var employees = await _dbContext.ApplicationUserGroup
                .Where(g => g.Group.CompanyId == wizard.CompanyId && g.ApplicationUserId != managerId)
                .Select(c => new EmployeeDto
                {
                    UserId = c.ApplicationUserId
                })
                .ToListAsync();

            // Each company link's ManagerId is copied onto every employee row with the same user
            // id. A user in several groups has one row per group, and all of them get the value.
            // If a user has several linked rows, the last one read wins.
            foreach (var manager in await _dbContext.ApplicationUserCompany
                .Where(c => c.CompanyId == wizard.CompanyId && c.ManagerId != null)
                .Select(c => new
                {
                    ApplicationUserId = c.ApplicationUserId,
                    ManagerId = c.ManagerId
                })
                .ToListAsync())
            {
                foreach (var employee in employees.Where(employee => employee.UserId == manager.ApplicationUserId))
                {
                    employee.ManagerId = manager.ManagerId;
                }
            }

            // Distinct collapses repeated group rows, so a manager-less user in two groups gives
            // one id.
            var workerIds = employees.Where(c => c.ManagerId == null).Select(c => c.UserId).Distinct().ToList();

            return _usersManager.GetUsersByCompany(wizard.CompanyId, true)
                .Where(c => string.IsNullOrEmpty(managerId) || workerIds.Any(id => id == c.Id))
                .Where(c => c.UserName != "admin")
                .Select(c => new WizardStructureGroupUserDto
                {
                    ContractBeginAt = c.ContractBeginAt,
                    ContractEndAt = c.ContractEndAt,
                    ContractExpireIn = c.ContractEndAt.HasValue ? (c.ContractEndAt.Value.Date - DateTime.Now.Date).Days : null,
                    DisplayName = c.DisplayName,
                    Email = c.Email,
                    ImagePath = c.ImagePath,
                    Login = c.UserName,
                    MobilePhoneNumber = c.MobilePhoneNumber,
                    PhoneNumber = c.PhoneNumber,
                    SupervisorDisplayName = !string.IsNullOrEmpty(c.SupervisorIdentityUserId) ? _usersManager.FindUser(c.SupervisorIdentityUserId).DisplayName : null,
                    UserId = c.Id
                })
                .OrderBy(c => c.DisplayName)
                .ToList();
        }
    }
}
