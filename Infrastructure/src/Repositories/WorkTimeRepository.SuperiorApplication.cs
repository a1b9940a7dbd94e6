/*
 * Creates superior applications for a batch of work-time days, using the overtime and work-time
 * settings of the company of the first day. It loads both configurations, then returns if no
 * configuration row exists or if every application switch is off. Otherwise, for each day in list
 * order, it requests acceptance, private-exit, lateness and overtime applications in that fixed
 * order. Each request is made only when its switch is on and its application id is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Application.Core.Models.Dto;
using Application.Core.Repositories.Calendar;
using Domain;
using Domain.Enums;
using Microsoft.EntityFrameworkCore;

namespace Infrastructure.Repositories
{
    internal sealed partial class WorkTimeRepository : IWorkTimeRepository
    {
        public async Task CreateSuperiorApplication(List<WorkTime> workTimes, bool trackEntry = false)
        {
            // An empty list returns before any database query.
            if (workTimes.Count == 0)
            {
                return;
            }

            // May be null, in which case overtime is treated as not accumulated.
            var configuration = await _context.CompanyOvertimeConfigurations.AsNoTracking().FirstOrDefaultAsync(x => x.CompanyId == workTimes[0].CompanyId);
            // Deferred projection that gathers the overtime role and group ids into a validator
            // destination. It does not run until the query below.
            var workTimeConfigurations = _context.WorkTimeConfigurations.Include(x => x.OvertimeApplicationRoles).Include(x => x.OvertimeApplicationGroups).Select(c => new
            {
                c.CompanyId,
                c.AcceptanceApplicationSwitch,
                c.AcceptanceApplicationId,
                c.PrivateExitApplicationSwitch,
                c.PrivateExitApplicationId,
                c.LatenessApplicationSwitch,
                c.LatenessApplicationId,
                c.OvertimeApplicationSwitch,
                c.OvertimeApplicationId,
                WorkTimeOvertimeValidatorDestination = new WorkTimeValidatorDestinationDto
                {
                    RoleIds = c.OvertimeApplicationRoles.Select(x => x.RoleId).ToList(),
                    GroupIds = c.OvertimeApplicationGroups.Select(x => x.GroupId).ToList(),
                }
            });
            var cfg = await workTimeConfigurations.FirstOrDefaultAsync(c => c.CompanyId == workTimes[0].CompanyId);

            // A missing configuration row makes every comparison false, so nothing is created.
            if (cfg?.AcceptanceApplicationSwitch == true || cfg?.LatenessApplicationSwitch == true || cfg?.OvertimeApplicationSwitch == true || cfg?.PrivateExitApplicationSwitch == true)
            {
                // The first failure ends the loop, so later days get no applications, and the
                // caller sees no exception.
                try
                {
                    foreach (var day in workTimes)
                    {
                        if (cfg.AcceptanceApplicationSwitch && cfg.AcceptanceApplicationId.HasValue)
                        {
                            await CreateAcceptanceApplication(day, cfg.AcceptanceApplicationId.Value, trackEntry, true, null);
                        }

                        if (cfg.PrivateExitApplicationSwitch && cfg.PrivateExitApplicationId.HasValue)
                        {
                            await TryCreatePrivateExitApplication(day, cfg.PrivateExitApplicationId.Value, trackEntry, true, null);
                        }

                        if (cfg.LatenessApplicationSwitch && cfg.LatenessApplicationId.HasValue)
                        {
                            await CreateLatenessApplication(day, cfg.LatenessApplicationId.Value, trackEntry, true, null);
                        }

                        if (cfg.OvertimeApplicationSwitch && cfg.OvertimeApplicationId.HasValue)
                        {
                            // The accumulated flag is true only when an overtime configuration
                            // exists and its calculation type is Accumulated.
                            await CreateOvertimeApplication(day, cfg.OvertimeApplicationId.Value, trackEntry, cfg.CompanyId, true, null, cfg.WorkTimeOvertimeValidatorDestination, configuration != null && configuration.CalculationType == OvertimeCalculationType.Accumulated);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }

            }
        }
    }
}
