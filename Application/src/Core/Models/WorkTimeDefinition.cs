/*
 * Describes one time block of a day pattern. Both SetWorkTimeTicks overloads find the
 * WorkTimeTypeDefinition whose Id equals WorkTimeTypeDefinition and set Belong and WorkTimeTicks
 * from it. Attribution types take the fixed WorkTimeValue, while Absence types take the span from
 * StartTime to FinishTime, wrapping past midnight. The first overload also requires a dictionary
 * entry with a matching ErpId, and only the second copies the type's Name.
 */
using Domain.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Application.Core.Models;

public class WorkTimeDefinition
{
    public TimeSpan StartTime { get; set; }
    public TimeSpan FinishTime { get; set; }
    public int WorkTimeTypeDefinition { get; set; }
    public long? WorkTimeTicks { get; set; }
    [Obsolete("DictionaryId is deprecated. Not used after changes.")]
    public int? DictionaryId { get; set; }
    public ScheduleBelongs Belong { get; set; }
    public string Name { get; set; }

    public void SetWorkTimeTicks(List<PatternDayDictionaryShortModel> dictionaries,
        List<WorkTimeTypeDefinition> workTimeTypeDefinitions)
    {
        // The dictionary only gates the update: if no entry has this ErpId, nothing changes, and
        // the entry's contents are not read.
        PatternDayDictionaryShortModel dict = dictionaries.FirstOrDefault(c => c.ErpId == WorkTimeTypeDefinition);
        if (dict == null)
        {
            return;
        }

        WorkTimeTypeDefinition dictType = workTimeTypeDefinitions.FirstOrDefault(d => d.Id == WorkTimeTypeDefinition);
        if (dictType == null)
        {
            return;
        }

        // Belong is set for any matched type, even one that fits neither case below, in which case
        // WorkTimeTicks keeps its earlier value.
        Belong = (ScheduleBelongs)dictType.BelongsToWorkTime;

        switch (dictType.BelongsToWorkTime)
        {
            case (int)ScheduleBelongs.Attribution:
            {
                WorkTimeTicks = dictType.WorkTimeValue.Ticks;
                break;
            }
            case (int)ScheduleBelongs.Absence:
            {
                // A start of 22:00 and a finish of 06:00 give -16h + 24h = 8h. Equal times are not
                // strictly greater, so they count as a full 24h.
                WorkTimeTicks = FinishTime > StartTime
                    ? (FinishTime - StartTime).Ticks
                    : (FinishTime - StartTime).Add(TimeSpan.FromHours(24)).Ticks;
                break;
            }
        }
    }

    /// <summary>
    /// Does a case-insensitive substring test on Name; after the second overload, Name comes from
    /// the matched type.
    /// </summary>
    public bool IsBreak()
    {
        return Name.Contains("Przerwa", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Works like the first overload without the dictionary check, and also overwrites Name with
    /// the type's name.
    /// </summary>
    public void SetWorkTimeTicks(List<WorkTimeTypeDefinition> workTimeTypeDefinitions)
    {
        WorkTimeTypeDefinition dictType = workTimeTypeDefinitions.FirstOrDefault(d => d.Id == WorkTimeTypeDefinition);
        if (dictType == null)
        {
            return;
        }

        Belong = (ScheduleBelongs)dictType.BelongsToWorkTime;
        Name = dictType.Name;

        switch (dictType.BelongsToWorkTime)
        {
            case (int)ScheduleBelongs.Attribution:
            {
                WorkTimeTicks = dictType.WorkTimeValue.Ticks;
                break;
            }
            case (int)ScheduleBelongs.Absence:
            {
                WorkTimeTicks = FinishTime > StartTime
                    ? (FinishTime - StartTime).Ticks
                    : (FinishTime - StartTime).Add(TimeSpan.FromHours(24)).Ticks;
                break;
            }
        }
    }
}
