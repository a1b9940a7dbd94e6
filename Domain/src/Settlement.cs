/*
 * Stores one timed work entry of a user application: a date, start and end times of day, an hourly
 * rate and acceptance details. CalculateValue multiplies the hours between GetStartTime and
 * GetEndTime by the rate. The millisecond helpers convert between Unix milliseconds in local time
 * and the separate Date and time-of-day fields. CheckApplicationStatus examines every settlement
 * of the parent application and, when it moves the application's status, adds an acceptance
 * history entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using Domain.Common;
using Domain.Enums;
using Domain.UserApplications;

namespace Domain;


/// <summary>
/// Represents a settlement entity with detailed attributes and relations to other entities.
/// A settlement is associated with user applications, acceptance processes, and related hours of work.
/// </summary>
public class Settlement
{
    public int Id { get; set; }

    public Guid CompanyId { get; set; }
    public Company Company { get; set; } = null!;
    public int? AcceptanceRoleId { get; set; }
    public ApplicationRole? AcceptanceRole { get; set; }
    public string? AcceptanceUserId { get; set; }

    public string Number { get; set; } = default!;

    [StringLength(255)] 
    public string? Description { get; set; }

    /// <summary>
    /// decimal(6, 2) holds four digits before the point and two after, so the highest storable rate
    /// is 9999.99.
    /// </summary>
    [Column(TypeName = "decimal(6, 2)")]
    public decimal RatePerHour { get; set; }

    public DateTime Date { get; set; }

    /// <summary>
    /// time(0) keeps whole seconds, matching the second-level precision the setters below produce.
    /// </summary>
    [Column(TypeName = "time(0)")]
    public TimeSpan TimeStart { get; set; }

    [Column(TypeName = "time(0)")]
    public TimeSpan TimeEnd { get; set; }

    public int ApplicationId { get; set; }
    public UserApplication Application { get; set; } = default!;

    [Required] 
    public string UserId { get; set; } = null!;
    public ApplicationUser User { get; set; } = null!;

    public ErpStatus ErpStatus { get; set; } = ErpStatus.Brak;
    public ApplicationStatus Status { get; set; }

    public int? ErpId { get; set; }
    
    public virtual ICollection<SettlementAcceptanceHistory> AcceptanceHistories { get; set; }
    
    public Settlement()
    {
        AcceptanceHistories = [];
    }
    
    public Settlement(DateTime date, string description, string number, decimal ratePerHour, TimeSpan timeStart, TimeSpan timeEnd, string userId, int? acceptanceRoleId, string? acceptanceUserId)
    : this()
    {
        Date = date;
        Description = description;
        Number = number;
        RatePerHour = ratePerHour;
        TimeEnd = timeEnd;
        TimeStart = timeStart;
        UserId = userId;
        AcceptanceRoleId = acceptanceRoleId;
        AcceptanceUserId = acceptanceUserId;
    }

    public void CheckApplicationStatus(string userId, int? roleId)
    {
        // Needs Application and its Settlements loaded; every flag is computed from that
        // collection before any change is made.
        var anyNew = Application.Settlements.Any(c => c.Status is ApplicationStatus.Nowy);
        var anyNotNew = Application.Settlements.Any(c => c.Status is not ApplicationStatus.Nowy);
        var notEmpty = Application.Settlements.Count > 0;
        var allAccepted = notEmpty && !Application.Settlements.Any(c => c.Status is ApplicationStatus.Nowy)
            && !Application.Settlements.Any(c => c.Status is ApplicationStatus.AkceptacjaPrzelozonego);
        // A mix of Nowy and other statuses, for example Nowy and Zaakceptowany, moves the
        // application to AkceptacjaPrzelozonego; the status guard stops a second history entry
        // when it is already there.
        if (notEmpty && anyNew && anyNotNew && Application.Status is not ApplicationStatus.AkceptacjaPrzelozonego)
        {
            Application.Acceptances.Add(new AcceptanceHistory
            {
                DateTime = DateTime.Now,
                Status = ApplicationStatus.AkceptacjaPrzelozonego,
                UserId = userId,
                RoleId = roleId
            });
            Application.Status = ApplicationStatus.AkceptacjaPrzelozonego;
        }
        else if (notEmpty && allAccepted && Application.Status is not ApplicationStatus.Zaakceptowany)
        {
            // Reached when no settlement is Nowy or AkceptacjaPrzelozonego, for example two
            // Zaakceptowany entries; when every settlement is Nowy, neither branch runs.
            Application.Acceptances.Add(new AcceptanceHistory
            {
                DateTime = DateTime.Now,
                Status = ApplicationStatus.Zaakceptowany,
                UserId = userId,
                RoleId = roleId
            });
            Application.Status = ApplicationStatus.Zaakceptowany;
        }
    }

    public decimal CalculateValue()
    {
        var start = GetStartTime();
        var end = GetEndTime();

        // Both ends use the same Date, so an end time before the start time gives a negative
        // difference and a negative value.
        var difference = end - start;

        // For example, 08:00 to 12:30 at a rate of 40 is 4.5 hours times 40, giving 180.
        return (decimal) difference.TotalHours * RatePerHour;
    }
    
    public void SetDateFromMilliseconds(UnixTimestamp milliseconds)
    {
        // The instant is converted to the machine's local time, so the stored date depends on the
        // server's time zone.
        Date = DateTimeOffset.FromUnixTimeMilliseconds(milliseconds).LocalDateTime;
    }
    
    public void SetStartTimeFromMilliseconds(UnixTimestamp milliseconds)
    {
        var time = DateTimeOffset.FromUnixTimeMilliseconds(milliseconds).LocalDateTime;
        // Only the local time of day is kept; the date part and the milliseconds are dropped.
        TimeStart = new TimeSpan(time.Hour, time.Minute, time.Second);
    }
    
    public void SetEndTimeFromMilliseconds(UnixTimestamp milliseconds)
    {
        var time = DateTimeOffset.FromUnixTimeMilliseconds(milliseconds).LocalDateTime;
        TimeEnd = new TimeSpan(time.Hour, time.Minute, time.Second);
    }
    
    /// <summary>
    /// A DateTime of Unspecified or Local kind is read with the local offset, so values built by
    /// the getters below round-trip with the setters above.
    /// </summary>
    public UnixTimestamp DateToMilliseconds(DateTime dateTime) => new DateTimeOffset(dateTime).ToUnixTimeMilliseconds();

    public DateTime GetStartTime()
    {
        var date = Date;
        var time = TimeStart;

        // Combines the date part of Date with TimeStart and ignores any time of day stored in Date
        // itself.
        return new DateTime(date.Year, date.Month, date.Day, time.Hours, time.Minutes, time.Seconds);
    }

    public DateTime GetEndTime()
    {
        var date = Date;
        var time = TimeEnd;

        return new DateTime(date.Year, date.Month, date.Day, time.Hours, time.Minutes, time.Seconds);
    }

    public UnixTimestamp GetStartTimeMilliseconds()
    {
        var date = Date;
        var time = TimeStart;

        return DateToMilliseconds(new DateTime(date.Year, date.Month, date.Day, time.Hours, time.Minutes,
            time.Seconds));
    }
    
    public UnixTimestamp GetEndTimeMilliseconds()
    {
        var date = Date;
        var time = TimeEnd;

        return DateToMilliseconds(new DateTime(date.Year, date.Month, date.Day, time.Hours, time.Minutes,
            time.Seconds));
    }
}
