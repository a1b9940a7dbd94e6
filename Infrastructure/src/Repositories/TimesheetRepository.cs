/*
 * Builds a day's timesheet view for one user and company by turning each work time record into
 * ordered timeline rows. It first loads the company's dynamic columns, then that date's work times
 * sorted by entrance, then all their schedules in one query. For each work time it emits an
 * entrance row, one row per schedule, and an exit row or a current-time marker. Each schedule's
 * leading time value shifts a running clock forward from the entrance. The time left after the
 * last schedule is written into the model's Time, formatted as decimal hours or as a short time.
 */
using Application.Abstractions;
using Application.Controllers.ViewModels;
using Application.Core.Repositories.Calendar;
using Application.Core.Repositories.Timesheet;
using Application.Core.Solid.DynamicColumns;
using Application.Core.Solid.WorkTimeSchedule;
using Application.Extensions;
using Domain;
using Domain.Helpers;
using Domain.WorkTimes;
using Hangfire;
using Microsoft.EntityFrameworkCore;
using Domain.Hr;

namespace Infrastructure.Repositories;

internal sealed class TimesheetRepository(
    IWorkTimeRepository workTimeRepository,
    IWorkTimeScheduleDxManager workTimeScheduleDxManager,
    IAppDbContext context) : ITimesheetRepository
{
    private IWorkTimeRepository _workTimeRepository = workTimeRepository;
    private IWorkTimeScheduleDxManager _workTimeScheduleDxManager = workTimeScheduleDxManager;
    private IAppDbContext _context = context;
        
    private const string EntranceStr = "Entrance";
    private const string ExitStr = "Exit";
    /// <summary>
    /// Label for the marker row added while a work time still has no exit.
    /// </summary>
    private const string NowStr = "Teraz";
        
    public async Task<TimesheetViewModel> Get(string userId, Guid companyId, DateOnly? dateOnlyParam = null)
    {
        var workTimeIds = new List<int>();
            
        var today = _workTimeRepository.GetTodayDate();

        // Without an explicit date, the date comes from the work time repository's idea of today,
        // not from the system clock.
        var date = dateOnlyParam ?? DateOnly.FromDateTime(today);
            
        var model = new TimesheetViewModel
        {
            Day = date.ToString("yyyy-MM-dd")
        };

        var dynamicColumns = await _workTimeScheduleDxManager.GetDxColumns(companyId);
            
        var workTimes = (_workTimeRepository.GetWorkTimes(date, userId, companyId)).OrderBy(wt => wt.Entrance).ToList();
            
        workTimeIds = workTimes.Select(x => x.Id).ToList();

        // Loads schedule values for every listed work time in one query, carrying the raw value,
        // the dictionary value and the component id, so the loop below only filters in memory.
        var workTimeSchedules = await _context.WorkTimeSchedules.Where(x => workTimeIds.Contains(x.WorkTimeId))
            .Select(x => new
            {
                x.WorkTimeId,
                Values = x.Values.Select(v => new
                    {
                        Value = v.Value,
                        DictionaryValue = v.HrComponentDictionaryValue.Value,
                        v.HrComponentModelId
                    })
                    .ToList()
            }).ToListAsync();
            
        foreach (var wt in workTimes)
        {
            // Records without an entrance produce no rows and do not touch LastWorkTimeId or Time.
            if (!wt.Entrance.HasValue)
            {
                continue;
            }
                
            var wtschedule = workTimeSchedules
                .Where(c => c.WorkTimeId == wt.Id)
                .OrderBy(c => c.WorkTimeId)
                .ToList();
                
            // A closed work time with no schedules collapses into a single "start - end" row and
            // is also left out of the Time calculation.
            if (wt.Exit.HasValue && wtschedule.Count == 0)
            {
                model.Timelines.Add(new Timeline
                {
                    Time = $"{wt.Entrance.ToShortTime()} - {wt.Exit.ToShortTime()}",
                    Description = "NAVIGATION.RCP",
                    IsWorkTime = true
                });
                
                continue;
            }
            
            // Reset on every processed work time, so the value left at the end belongs to the last
            // one handled: its id if it is still open, otherwise 0.
            model.LastWorkTimeId = 0;
            if (!wt.Exit.HasValue)
            {
                model.LastWorkTimeId = wt.Id;
            }

            var row = new Timeline
            {
                Time = wt.Entrance.ToShortTime(),
                Description = EntranceStr,
                IsWorkTime = true
            };
                
            model.Timelines.Add(row);

            DynamicDxColumn? firstDynamicColumn;
                
            // Running clock, moved forward by each schedule's time value and reused below to
            // compute the remaining span.
            var entrance = wt.Entrance.Value;

            foreach (var beginValue in wtschedule)
            {
                row = new()
                {
                    IsWorkTimeSchedule = true
                }; 
                // Caps descriptions at six component values per schedule; later values still
                // update Optional.
                var atBeginning = 6;
                var time = string.Empty;

                foreach (var value in beginValue.Values)
                {
                    var validTime = WorkTimeScheduleValue.TryGetTime(value.Value);
                    
                    // Only the first value per schedule with no component id and a duration
                    // strictly between zero and 24 hours counts as its time. Example: entrance
                    // 08:00 with schedules of 2:00 and 1:30 gives rows at 10:00 and 11:30.
                    if (string.IsNullOrWhiteSpace(time) && value.HrComponentModelId.IsNullOrZero() && validTime > TimeSpan.Zero && validTime < TimeSpan.FromHours(24))
                    {
                        if (row.Time != null)
                        {
                            continue;
                        }
                            
                        time = validTime.ToShortTime();
                            
                        entrance = entrance.Add(validTime);
                            
                        row.Time = entrance.TimeOfDay.ToShortTime();
                            
                        continue;
                    }

                    var optional = dynamicColumns.FirstOrDefault(x => x.HrComponentId == value.HrComponentModelId)?.Optional;

                    row.Optional = optional ?? false;
                            
                    if (atBeginning <= 0)
                    {
                        continue;
                    }

                    --atBeginning;

                    // Looks up the component separately for each described value, so one schedule
                    // can issue up to six extra queries.
                    var hrComponent = await _context.HrComponents
                        .Select(x => new { 
                            x.Name, 
                            x.Id, 
                            x.ValueType 
                        })
                        .FirstOrDefaultAsync(x => x.Id == value.HrComponentModelId);

                    // Falls back to the dictionary value when the raw value is null, and to value
                    // type 0 when no component matches.
                    var description = WorkTimeScheduleHelper.WorkTimeScheduleGetValueForView(value.Value ?? value.DictionaryValue, hrComponent?.ValueType ?? 0);
                            
                    if (hrComponent?.Name == "Pozycja")
                    {
                        description = $"poz.{description}";
                    }

                    if (hrComponent?.Name == "Podpozycja")
                    {
                        description = $"ppoz.{description}";
                    }

                    row.AddDescription(description);
                }

                model.Timelines.Add(row);
            }
                
            if (wt.Exit.HasValue)
            {
                model.Timelines.Add(new Timeline
                {
                    Time = wt.Exit.ToShortTime(),
                    Description = ExitStr,
                    IsWorkTime = true
                });
            }
            else
            {
                var now = DateTime.Now.TimeOfDay.ToShortTime();

                // If a row already shows the current minute, that row is flagged active instead of
                // adding a duplicate marker.
                var tl = model.Timelines.FirstOrDefault(tl => tl.Time == now);
                    
                if (tl is null)
                {
                    model.Timelines.Add(new Timeline
                    {
                        Time = now,
                        Description = NowStr,
                        Active = true
                    });
                }
                else
                {
                    tl.Active = true;    
                }
            }
                
            firstDynamicColumn = dynamicColumns.FirstOrDefault(c => c.TimeValidate);

            // Measured from the shifted clock, not the original entrance. Continuing the example,
            // an exit at 16:00 gives 4.5 hours.
            var span = (wt.Exit ?? DateTime.Now) - entrance;
            
            // The first column flagged TimeValidate decides the format: a number type yields
            // "4.5", using invariant culture; anything else yields a short time.
            model.Time = firstDynamicColumn is not null && firstDynamicColumn?.ValueType == ComponentValueType.liczba
                ? Math.Round(span.TotalHours, 2).ToString(System.Globalization.CultureInfo.InvariantCulture)
                : span.ToShortTime();
        }

        return model;
    }
}
