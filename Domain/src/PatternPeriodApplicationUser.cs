/*
 * Links a user to a pattern period for a single day, with offset, priority, optional global date
 * bounds, and ERP sync status and error. Every constructor runs the parameterless one, which gives
 * a fresh Guid and stamps the creation, system creation and last update times with local time. The
 * detailed constructor chains through the createdBy overload, so CreatedBy is set as well. Clone
 * copies the assignment data, but because it goes through new() it gets its own Guid and fresh
 * timestamps.
 */
using System.ComponentModel.DataAnnotations;
using Domain.Abstractions;
using Domain.Common;

namespace Domain;
public class PatternPeriodApplicationUser
{ 
    public int PatternPeriodId { get; set; }
    public PatternPeriod PatternPeriod { get; set; }
    public string UserId { get; set; }
    public ApplicationUser User { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    public DateTime? GlobalStartDate { get; set; }
    public DateTime? GlobalEndDate { get; set; }
    
    public Guid Guid { get; set; }
    public int Offset { get; set; }
    public int Priority { get; set; }
    
    public ErpStatus ErpStatus { get; set; }
    public string? ErpError { get; set; }
    public int? InstanceId { get; set; }

    public DateTime CreatedDate { get; set; }
    public DateTime? SystemCreatedDate { get; set; }
    [MaxLength(36)]
    public string? CreatedBy { get; set; }
    public DateTime LastUpdateDate { get; set; }

    public PatternPeriodApplicationUser()
    {
        Guid = Guid.NewGuid();
        CreatedDate = DateTime.Now;
        SystemCreatedDate = DateTime.Now;
        LastUpdateDate = DateTime.Now;
    }

    public PatternPeriodApplicationUser(string createdBy) : this()
    {
        CreatedBy = createdBy;
    }

    public PatternPeriodApplicationUser(int offset, int priority, DateTime day, string userId, string createdBy, PatternPeriod patternPeriod, bool userHasErpId) : this(createdBy)
    {
        Offset = offset;
        Priority = priority;
        // Both dates take day.Date, so the time part is dropped and the assignment starts and ends
        // on that same day.
        EndDate = day.Date;
        StartDate = day.Date;
        UserId = userId;
        // A period with Id above zero is linked by key only. Otherwise the object itself is
        // attached and PatternPeriodId stays 0.
        if(patternPeriod.Id > 0)
        {
            PatternPeriodId = patternPeriod.Id;
        }
        else
        {
            PatternPeriod = patternPeriod;
        }

        // The status is OczekiwanieNaWysylke only when the period has an ErpId and userHasErpId is
        // true. If either is missing it is Brak.
        ErpStatus = patternPeriod.ErpId.HasValue && userHasErpId ? ErpStatus.OczekiwanieNaWysylke : ErpStatus.Brak;
    }

    /// <summary>
    /// The clone keeps both PatternPeriodId and the same PatternPeriod object reference, so it
    /// shares that instance with the source.
    /// </summary>
    public PatternPeriodApplicationUser Clone() => 
        new()
        {
            Offset = Offset,
            Priority = Priority,
            EndDate = EndDate,
            StartDate = StartDate,
            UserId = UserId,
            GlobalStartDate = GlobalStartDate,
            GlobalEndDate = GlobalEndDate,
            InstanceId = InstanceId,
            CreatedBy = CreatedBy,

            PatternPeriodId = PatternPeriodId,
            PatternPeriod = PatternPeriod,
            ErpStatus = ErpStatus,
            ErpError = ErpError
        };
}
