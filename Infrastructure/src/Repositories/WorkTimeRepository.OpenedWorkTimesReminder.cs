/*
 * Sends reminder emails for work-time entries that have an entrance but no exit, and builds
 * per-day notification records. OpenedWorkTimesReminder reads the company's reminder configuration
 * and filters the work-time cache to open entries from the last few days. For each entry it finds
 * recipients through the configured roles: the worker, the worker's manager, or every user in the
 * role. It then groups the entries by recipient email and passes them to SendReminders.
 * CreateWorkTimeNotifications uses the same three role kinds to make today's WorkTimeNotification
 * records, skipping recipient and user pairs already stored for today.
 */
using System.Data;
using System.Data.OleDb;
using Application.Controllers.Resources;
using Application.Core.Exceptions;
using Application.Core.Helpers;
using Application.Core.Repositories.Calendar;
using Domain;
using Domain.WorkTimes;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Persistence;
using System.Linq.Expressions;
using Application.Core.Models;
using AutoMapper;
using Hangfire;
using MediatR;
using Microsoft.IdentityModel.Tokens;
using Application.Core.Solid.UserEntities;
using Hangfire.States;
using Microsoft.EntityFrameworkCore.Storage;
using Hangfire.Common;

namespace Infrastructure.Repositories;

internal sealed partial class WorkTimeRepository : IWorkTimeRepository
{
    /// <summary>
    /// Builds one notification per user and role, with UserId always set to the user being
    /// reported. In the all-in-role case it makes one notification for each role member, each
    /// addressed to that member.
    /// </summary>
    private async Task<List<WorkTimeNotification>> CreateWorkTimeNotifications(Guid companyId, List<int> roleIds,
        List<string> userIdsToNotify)
    {
        // Loads the recipient and user pairs already saved for this company today, which
        // AddNotification uses to avoid storing them again.
        var notificationsFromDb = await _context.WorkTimeNotifications
            .Where(c => c.CompanyId == companyId && c.Day == DateTime.Today)
            .Select(c => new
            {
                c.To,
                c.UserId
            }).ToListAsync();

        var roles = await _context.ApplicationRoles
            .Where(r => roleIds.Contains(r.Id))
            .Select(r => new
            {
                r.Id,
                r.Name,
                r.Shortcut
            }).ToListAsync();

        List<WorkTimeNotification> notifications = new();

        Dictionary<int, List<CacheUser>> roleUsers = new();

        foreach (var userId in userIdsToNotify)
        {
            foreach (var roleId in roleIds)
            {
                var user = _cache.Find(userId);

                // First throws if a requested role id is not among the loaded roles.
                var role = roles.First(r => r.Id == roleId);

                if (role.Shortcut == "pracownik") // Jako pojedynczy użytkownik
                {
                    var notification = WorkTimeNotification.Create(companyId, user.Id, DateTime.Today);
                    notification.To = user.GetEmail(companyId);
                    AddNotification(notification);
                }
                else if (role.Shortcut == "kierownik") // Jako pojedynczy przełożony
                {
                    var notification = WorkTimeNotification.Create(companyId, user.Id, DateTime.Today);

                    string managerId = user.GetManagerId(companyId);

                    // A user without a manager produces no notification for the manager role.
                    if (managerId != null)
                    {
                        var manager = _cache.Find(managerId);
                        notification.To = manager.GetEmail(companyId);
                        AddNotification(notification);
                    }
                }
                else // Wszyscy w danej roli
                {
                    // Role membership is fetched once per role id and reused for every later user
                    // in this call.
                    if (!roleUsers.ContainsKey(roleId))
                    {
                        var users = _userService.GetUsersInRole(roleId);

                        roleUsers.Add(roleId, users.ToList());
                    }

                    foreach (var roleUser in roleUsers[roleId])
                    {
                        var notification = WorkTimeNotification.Create(companyId, user.Id, DateTime.Today);
                        notification.To = roleUser.GetEmail(companyId);
                        AddNotification(notification);
                    }
                }
            }
        }

        return notifications;

        // A notification counts as a duplicate only when both To and UserId match a stored row.
        void AddNotification(WorkTimeNotification notification)
        {
            if (notificationsFromDb.Any(n => n.To == notification.To && n.UserId == notification.UserId))
            {
                return;
            }

            notifications.Add(notification);
        }
    }

    public async Task OpenedWorkTimesReminder(Guid companyId)
    {
        var configuration = await GetOpenedWorkTimesMailReminderConfiguration(companyId);

        if (configuration.Enabled)
        {
            // DayTolerance 3 with today the 10th gives a searchDay of the 7th, so entries with
            // entrance dates of the 7th, 8th and 9th are checked. Today is excluded, and entries
            // with a null Entrance fail both lifted comparisons.
            DateTime searchDay = DateTime.Today.AddDays(configuration.DayTolerance * -1);
            
            var cache = _cacheManager.WorkTimeCache
                .GetCache()
                .Where(w => w.CompanyId == companyId)
                .Where(w => w.Entrance?.Date >= searchDay)
                .Where(w => w.Entrance?.Date < DateTime.Today);

            var cacheWithoutExit = cache.Where(w => !w.Exit.HasValue).ToList();
            
            // With no open entries, no roles are loaded and no mail is sent.
            if (cacheWithoutExit.Count == 0)
            {
                return;
            }

            // && binds tighter than ||, so the company filter applies only to the "kierownik"
            // role. The configured role ids are taken from any company.
            var roles = await _context.ApplicationRoles
                .Where(r =>  configuration.RoleIds.Contains(r.Id) || r.Shortcut == "kierownik" && r.CompanyId == companyId)
                .Select(r => new
                {
                    r.Id,
                    r.Name,
                    r.Shortcut
                }).ToListAsync();

            // With no configured roles, the manager role is used by default. It is added to
            // configuration.RoleIds itself.
            if (configuration.RoleIds.Count == 0)
            {
                var manager = roles.FirstOrDefault(r => r.Shortcut == "kierownik");

                if (manager != null)
                {
                    configuration.RoleIds.Add(manager.Id);
                }
            }
            
            Dictionary<string, List<WorkTimeReminderModel>> mailData = new();
            
            foreach (var workTime in cacheWithoutExit)
            {
                // Entries rejected by ToleranceValid against ScheduleTimeTolerance are skipped.
                if (await ToleranceValid(workTime, configuration.ScheduleTimeTolerance) == false)
                {
                    continue;
                }

                var worker = _cache.FindUser(workTime.UserId);
                
                if (worker == null)
                {
                    continue;
                }
                
                // This cache is recreated for each open entry, so GetUsersInRole runs again for
                // every entry that reaches this point.
                Dictionary<int, List<CacheUser>> roleUsers = new();

                foreach (var roleId in configuration.RoleIds)
                {
                    var role = roles.First(r => r.Id == roleId);

                    // Each role gets its own model with the same content. In the all-in-role case,
                    // one model instance is shared by every member's list.
                    WorkTimeReminderModel model = new()
                    {
                        Day = workTime.Date,
                        Department = worker.GetDepartment(companyId),
                        DisplayName = worker.DisplayName,
                        UserId = worker.Id
                    };

                    string to = string.Empty;
                    
                    if (role.Shortcut == "pracownik") // Jako pojedynczy użytkownik
                    {
                        var email = worker.GetEmail(companyId);
                        
                        if (string.IsNullOrWhiteSpace(email))
                        {
                            // continue moves on to the next role, so only this recipient is
                            // skipped for this entry.
                            continue;
                        }

                        to = email;
                    }
                    else if (role.Shortcut == "kierownik")  // Jako pojedynczy przełożony
                    {
                        string? managerId = worker.GetManagerId(companyId);

                        if (string.IsNullOrWhiteSpace(managerId))
                        {
                            continue;
                        }

                        var manager = _cache.Find(managerId);

                        var email = manager.GetEmail(companyId);
                        
                        if (string.IsNullOrWhiteSpace(email))
                        {
                            continue;
                        }

                        to = email;
                    }
                    else // Wszyscy w danej roli
                    {
                        if (!roleUsers.ContainsKey(roleId))
                        {
                            var users = _userService.GetUsersInRole(roleId);
                            
                            roleUsers.Add(roleId, users.ToList());       
                        }

                        foreach (var user in roleUsers[roleId])
                        {
                            var email = user.GetEmail(companyId);
                        
                            if (string.IsNullOrWhiteSpace(email))
                            {
                                continue;
                            }

                            AddToMailData(email, model);
                        }
                    }

                    // to stays empty in the all-in-role branch, because that branch adds its
                    // recipients directly.
                    if (!String.IsNullOrWhiteSpace(to))
                    {
                        AddToMailData(to, model);
                    }
                }
            }

            // mailData can be empty here when every open entry was skipped.
            await SendReminders(companyId, mailData);

            // Entries are grouped by exact email string. A recipient reached through several roles
            // gets the same entry once for each role.
            void AddToMailData(string email, WorkTimeReminderModel model)
            {
                if (!mailData.ContainsKey(email))
                {
                    mailData.Add(email, new List<WorkTimeReminderModel>());
                }

                mailData[email].Add(model);
            }
        }
    }
}
