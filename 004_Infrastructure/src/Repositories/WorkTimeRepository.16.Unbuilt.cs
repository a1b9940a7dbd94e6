// Left out of the build: members of the first commit's WorkTimeRepository.16.cs written against a model this program
// doesn't have (types, sets and services no file declares); the built pieces implement what they did
// with the present model. See the README's list of files left out.
using System.Data;
using System.Data.OleDb;
using Application.Controllers.Commands;
using Application.Controllers.Resources;
using Application.Core.Exceptions;
using Application.Core.Exceptions.ConfigurationExceptions;
using Application.Core.Helpers;
using Application.Core.Repositories.Calendar;
using Application.Core.Solid.Data;
using Domain;
using Domain.Settings;
using Domain.WorkDays;
using Domain.WorkTimes;
using Infrastructure.Services.CacheManagers;
using Infrastructure.Services.Jobs;
using MessageSender;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Persistence;
using Providers.Providers.Configurations;
using System.Linq.Expressions;
using Application.Core.Models;
using Application.Core.Models.WorkTimes;
using Application.Core.Repositories.UserRepositories;
using Application.Services.MailReminder;
using Common;
using Domain.WorkTimes.AccessedWorkTimes;
using Application.Core.Extensions;
using AutoMapper;
using Hangfire;
using MediatR;
using Microsoft.IdentityModel.Tokens;
using Persistence.Extensions;
using Application.Controllers.WorkTimes;
using Application.Core.ConfigurationProviders;
using Application.Core.Extensions.ExcelConfigProviders;
using Application.Core.Models.Tolerance;
using Application.Core.Providers;
using Application.Core.Repositories.CompanyRepositories;
using Application.Core.Solid.UserEntities;
using Domain.MailingSettings;
using Domain.Workflow.Instances;
using Domain.Workflow.Templates;
using EntityFrameworkCore.Exceptions;
using Hangfire.States;
using Infrastructure.Services.PdfService;
using Microsoft.EntityFrameworkCore.Storage;
using Providers;
using Providers.Providers.OfficeDocuments;
using Temp.Extensions.Repository;
using Application.Core.Models.AdministrationModels;
using Application.Core.Models.AvailableFindValue;
using Application.Core.Models.CompanyModels;
using Application.Core.Repositories.Workflow.Instances;
using Application.Core.Repositories.Workflow.Templates;
using Application.Core.Repositories.DataGridViewRepositories;
using Application.Core.Repositories.LimitationCollectionRepositories;
using Application.DataGridView;
using Application.DescriptionConfigurations.Contracts;
using Application.Services.Resolvers;
using Application.Services.Storage;
using Domain.Limitations;
using ePracownik.Translate.TemplateTranslate;
using Persistence.Extensions.Repository;
using QueryableExtension = Application.Core.Extensions.QueryableExtension;
using Application.Resources;
using Domain.Groups;
using Domain.Leases;
using Domain.UserProperties;
using Domain.WorkDays.ShiftWorkHours;
using Microsoft.Graph.Models;
using Application.Core.Models.RemoteWork;
using Application.Services.Absences;
using Application.Services.Absences.Command;
using Application.Services.RemoteWork;
using Domain.WorkTimes.AccessedMakeupTimes;
using Hangfire.Common;
using Hangfire.JobDetail;
using Application.Extensions.SqlQuery;

namespace Infrastructure.Repositories
{
public partial class WorkTimeRepository
{

    public async Task SendWorkTimesMailReminder(Guid companyId)
    {
        var configuration = await GetOpenedWorkTimesMailReminderConfiguration(companyId);

        if (configuration.Enabled)
        {
            // With DayTolerance 3 and today the 10th, entrances from the 7th through the 9th are
            // checked. Today is excluded because the shift may still be open.
            DateTime searchDay = DateTime.Today.AddDays(configuration.DayTolerance * -1);
            
            var cache = _cacheManager.WorkTimeCache
                .GetCache()
                .Where(w => w.Entrance.Date >= searchDay)
                .Where(w => w.Entrance.Date < DateTime.Today);

            var cacheWithoutExit = cache.Where(w => !w.Exit.HasValue).ToList();
            
            // When nothing is open, no roles are loaded and nothing is sent.
            if (cacheWithoutExit.Count == 0)
            {
                return;
            }

            var roles = await _context.ApplicationRoles
                .Where(r =>  configuration.RoleIds.Contains(r.Id) || r.Shortcut == "kierownik" && r.CompanyId == companyId)
                .Select(r => new
                {
                    r.Id,
                    r.Name,
                    r.Shortcut
                }).ToListAsync();

            // With no roles configured, reminders go to each worker's manager by default. This
            // changes the RoleIds list on the loaded configuration object.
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
                // Open entries still inside the schedule tolerance are not yet treated as
                // forgotten.
                if (await ToleranceValid(workTime, configuration.ScheduleTimeTolerance) == false)
                {
                    continue;
                }

                var worker = _cache.FindUser(workTime.UserId);
                
                // Work times whose user is missing from the cache are skipped rather than failing
                // the whole run.
                if (worker == null)
                {
                    continue;
                }
                
                // The role-member cache is rebuilt for each work time, so GetUsersInRole runs
                // again for every open entry.
                Dictionary<int, List<CacheUser>> roleUsers = new();

                foreach (var roleId in configuration.RoleIds)
                {
                    var role = roles.First(r => r.Id == roleId);

                    // One model instance is shared by every recipient of this work time, so all
                    // recipient lists reference the same object.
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
                            // These continue statements skip only this role and move on to the
                            // next configured role for the same worker.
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

                        // The manager id comes from the worker. The cache lookup result is used
                        // without a null check.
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

                    // The employee and manager branches set to. The all-in-role branch adds its
                    // recipients directly and leaves it empty.
                    if (!String.IsNullOrWhiteSpace(to))
                    {
                        AddToMailData(to, model);
                    }
                }
            }

            // One call covers all recipients. mailData maps each address to every overdue entry it
            // should hear about, so a manager of several workers gets them in one list.
            await SendWorkTimeReminders(mailData, companyId);

            void AddToMailData(string email, WorkTimeReminderModel model)
            {
                // Addresses are grouped by exact string, so differently cased spellings of the
                // same address become separate entries.
                if (!mailData.ContainsKey(email))
                {
                    mailData.Add(email, new List<WorkTimeReminderModel>());
                }

                mailData[email].Add(model);
            }
        }
    }

}
}
