/*
 * Holds a cached, serializable snapshot of a user application: its dates and optional times, owner
 * and group data, ERP sync state, and its acceptance, attachment, overtime and HR item
 * collections. ConfigureAutoMapper registers how the domain entity is turned into this model. The
 * comparison methods work on whole dates or on start and end times, depending on HasTime. Reject
 * changes status and ERP state in place and records the change as a new history entry for later
 * persistence. ShallowCopy gives a second instance that still shares the same collection objects.
 */
using AutoMapper;
using Domain;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using Application.Core.Repositories.Overtimes;
using Domain.Abstractions;
using Application.Mapping;
using Domain.Common;
using Application.Core.Models.Enums;
using Domain.Enums;
using Domain.Helpers;
using Application.CaApplication.TimeEvents;

namespace Application.Core.Repositories.Calendar
{
    public class UserApplicationCacheModel : UserApplicationCore, IDates, IUserTimeEvent, IInterval<DateTime>
    {
        public int DefinitionNameSortOrder { get; set; }

        /// <summary>
        /// The owner of the application, as code that filters by user reads it.
        /// </summary>
        [JsonIgnore]
        public string UserId => OwnerId;
        public string DefinitionName { get; set; }
        public Guid CompanyId { get; set; }
        public bool TermsAccepted { get; set; }
        public string OwnerName { get; set; }
        public string AcceptanceStep { get; set; }
        public string GroupName { get; set; }
        public int? GroupId { get; set; }
        public int? CalendarDays { get; set; }
        public int? WorkDays { get; set; }
        public double? TimeTotalHours { get; set; }
        public string DisplayName { get; set; }
        public string DelegationDestination { get; set; }
        public string DelegationGoal { get; set; }
        public string DelegationReason { get; set; }
        public string DelegationTypeOfTransport { get; set; }
        public decimal DelegationAdvancePayment { get; set; }
        public bool DelegationAdvancePaymentRejected { get; set; }
        public ICollection<UserApplicationHrItemCacheModel> HrItems { get; set; }
        public int? AcceptanceRoleId { get; set; }
        public string AcceptanceUserId { get; set; }
        public ICollection<AcceptanceHistoryCacheModel> Acceptances { get; set; }
        public ICollection<UserApplicationAttachmentCacheModel> Attachments { get; set; }
        public ICollection<OvertimeCollectCacheModel> Overtimes { get; set; }
        public ErpStatus ErpStatus { get; set; }
        public ErpSynchronizationStatusView HrComponentErpStatus { get; set; }

        public string ErpError { get; set; }
        public bool DeputyAccepted { get; set; }
        public double? PlannedWorkDays { get; set; }
        public DateTime Created { get; set; }
        /// <summary>
        /// Read-only alias of Created.
        /// </summary>
        public DateTime CreatedDate { get { return Created; } }
        public string CreatedBy { get; set; }
        /// <summary>
        /// Data rozpoczęcia atrybutów globalnych
        /// </summary>
        public DateTime? HrAttributesStartDate { get; set; }
        public string StartTimeShortcut { get; set; }
        public string EndTimeShortcut { get; set; }
        public Guid? PeriodId { get; set; }
        public int? WorkTimeId { get; set; }
        public Guid? Guid { get; set; }
        public string Substantiation { get; set; }
        public int? DelegationId { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public string RemoteWorkAddress { get; set; }
        public DateTime? LastModified { get; set; }
        public string LastModifiedBy { get; set; }
        public bool ToDelete { get; set; }
        /// <summary>
        /// Only Reject sets this, and only on the path that appends a history entry; the early
        /// remove path leaves it false.
        /// </summary>
        public bool StatusUpdated { get; private set; }

        /// <summary>
        /// Czy wniosek jest wnioskiem anulującym inny wniosek (TAK)
        /// </summary>
        public int? UserApplicationToCancelId { get; set; }

        /// <summary>
        /// Czy wniosek anuluje wnioski źródłowe w całości (dla czasu roboczego)
        /// </summary>
        public bool? UserApplicationToCancelAllForPeriod { get; set; }

        /// <summary>
        /// Omitted from JSON output when null, so cached entries without a loan stay smaller.
        /// </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public Domain.Loan Loan { get; set; }
        

        /// <summary>
        /// The three lists start empty so Reject can call Add and GetActivityDate can read Count
        /// without null checks; HrItems is not initialized here and stays null unless the mapping
        /// fills it.
        /// </summary>
        public UserApplicationCacheModel()
        {
            Acceptances = new List<AcceptanceHistoryCacheModel>();
            Attachments = new List<UserApplicationAttachmentCacheModel>();
            Overtimes = new List<OvertimeCollectCacheModel>();
        }

        /// <summary>
        /// Returns false for applications without times. Otherwise it is true when the source start
        /// or source end passes BetweenNoEquals against the destination range, or when both
        /// endpoints match exactly. Only the source endpoints are tested against the destination
        /// range.
        /// </summary>
        public bool TimeBetweenNoEquals(DatesCompareModel destination)
        {
            if (!HasTime())
            {
                return false;
            }
            // The .Value calls depend on the HasTime check above having passed.
            DatesCompareModel source = new DatesCompareModel(GetStartTime().Value, GetEndTime().Value);

            return source.StartDate.BetweenNoEquals(destination.StartDate, destination.EndDate)
                || source.EndDate.BetweenNoEquals(destination.StartDate, destination.EndDate)
                || (source.EndDate == destination.EndDate && source.StartDate == destination.StartDate);
        }


        /// <summary>
        /// Uses dates, not times. The destination bounds are cut to midnight with .Date, while the
        /// source dates are compared as they are, so any time part on the source still counts.
        /// </summary>
        public bool Between(DatesCompareModel destination)
        {
            DatesCompareModel source = new DatesCompareModel(StartDate, EndDate);
            return source.StartDate.Between(destination.StartDate.Date, destination.EndDate.Date)
                || source.EndDate.Between(destination.StartDate.Date, destination.EndDate.Date);
        }

        /// <summary>
        /// Compares with the domain entity on both dates and both times; two null times count as
        /// equal, a null against a value does not.
        /// </summary>
        public bool DateEquals(Domain.UserApplication a)
        {
            if (StartDate != a.StartDate) return false;
            if (EndDate != a.EndDate) return false;

            if (GetStartTime() != a.GetStartTime()) return false;
            if (GetEndTime() != a.GetEndTime()) return false;

            return true;
        }

        /// <summary>
        /// Status becomes rejected on every path. If the ERP side already has the application (Sent
        /// or SentToAccept), the ERP status moves to ToDelete and history is still recorded.
        /// Otherwise the ERP status goes back to Start; with remove set, the whole record is
        /// flagged ToDelete and the method returns before any history entry, StatusUpdated or
        /// LastModified change.
        /// </summary>
        public void Reject(string note = null, bool remove = false)
        {
            Status = ApplicationStatus.Odrzucony;
            if(ErpStatus == ErpStatus.SentToAccept || ErpStatus == ErpStatus.Sent)
            {
                ErpStatus = ErpStatus.ToDelete;
            }
            else
            {
                this.ErpStatus = ErpStatus.Start;
                if (remove)
                {
                    ToDelete = true;
                    return;
                }
            }
            // ToAdd marks the entry as new, so code that persists this model can tell it apart
            // from history loaded from storage.
            Acceptances.Add(new AcceptanceHistoryCacheModel()
            {
                Note = note,
                DateTime = DateTime.Now,
                Status = Status,
                ToAdd = true
            });
            StatusUpdated = true;
            LastModified = DateTime.Now;

        }


        /// <summary>
        /// Takes the first accepted entry in collection order, not the latest; null when no
        /// acceptance exists.
        /// </summary>
        public DateTime? GetAcceptedStatusDateTime()
        {
            return Acceptances.FirstOrDefault(x => x.Status == ApplicationStatus.Zaakceptowany)?.DateTime;
        }

        public void UpdateEndTime(DateTime? endTime)
        {
            EndTime = endTime;
        }

        /// <summary>
        /// Max on an empty collection throws, so an application with no history falls back to its
        /// creation time.
        /// </summary>
        public DateTime GetActivityDate()
        {
            if (Acceptances.Count == 0)
            {
                return Created;
            }
            return Acceptances.Max(c => c.DateTime);
        }

        /// <summary>
        /// Overtimes and HrItems are projected field by field into new cache objects rather than
        /// mapped by convention. HrAttributesStartDate takes the first HR value that has no Guid
        /// and has a start date, reduced to its date part, or null if none matches. PlannedWorkDays
        /// and WorkDays are mapped to null whenever TimeTotalHours is set. For example, an
        /// application with TimeTotalHours 4 carries no day counts, and one with no total hours
        /// keeps its source values.
        /// </summary>
        public static void ConfigureAutoMapper(MappingProfile mappingProfile)
        {
            mappingProfile.CreateMap<Domain.UserApplication, UserApplicationCacheModel>()
                  .ForMember(destination => destination.Overtimes, opt => opt.MapFrom(src => src.Overtimes.Select(o => new OvertimeCollectCacheModel()
                  {
                      Id = o.Id,
                      DaysCollected = o.DaysCollected,
                      DestinationId = o.DestinationId,
                      SourceId = o.SourceId,
                      HolidayHoursCollected = o.HolidayHoursCollected,
                      UserApplicationId = o.UserApplicationId,
                      WorkHoursCollected = o.WorkHoursCollected
                  })))
                  .ForMember(destination => destination.HrItems, opt => opt.MapFrom(src => src.HrItems.Select(h => new UserApplicationHrItemCacheModel()
                  {
                      Id = h.Id,
                      GroupId = h.GroupId,
                      AcceptanceRoleId = h.AcceptanceRoleId,
                      AcceptanceStep = h.AcceptanceStep,
                      UserApplicationId = h.UserApplicationId,
                      Status = h.Status,
                      ErpStatus = h.ErpStatus,
                      EventErpStatus = h.EventErpStatus,
                      EventErpError = h.EventErpError,
                      EventId = h.EventId,
                      AcceptanceUserId = h.AcceptanceUserId,
                      Comments = h.Comments,
                      UserId = h.UserId,
                      CompanyId = h.CompanyId,
                      CreatedDate = h.CreatedDate,
                      DefaultValue = h.DefaultValue,
                      Value = h.Value,
                      SettlementModule = h.SettlementModule
                  })))
                  .ForMember(destination => destination.HrAttributesStartDate, opt => opt
                  .MapFrom(src => src.HrValues
                                     .Where(x => !x.Guid.HasValue && x.StartDate.HasValue)
                                     .Select(x => (DateTime?)x.StartDate.Value.Date)
                                     .FirstOrDefault()))

                  .ForMember(destination => destination.StartTimeShortcut, opt => opt.MapFrom(src => src.GetStartTimeString()))
                  .ForMember(destination => destination.EndTimeShortcut, opt => opt.MapFrom(src => src.GetEndTimeString()))
                  .ForMember(destination => destination.CompanyId, opt => opt.MapFrom(src => src.CompanyId))
                  .ForMember(destination => destination.DefinitionName, opt => opt.MapFrom(src => src.Application.Name))
                  .ForMember(destination => destination.OwnerName, opt => opt.MapFrom(src => src.Owner.DisplayName))
                  .ForMember(src => src.PeriodId, opt => opt.MapFrom(src => src.PeriodId))
                  .ForMember(destination => destination.GroupId, opt => opt.MapFrom(src => src.GroupId))
                  .ForMember(destination => destination.GroupName, opt => opt.MapFrom(src => src.Group.Name))
                  .ForMember(destination => destination.PlannedWorkDays, opt => opt.MapFrom(src => src.TimeTotalHours != null ? null : src.PlannedWorkDays ))
                  .ForMember(destination => destination.WorkDays, opt => opt.MapFrom(src => src.TimeTotalHours != null ? null : src.WorkDays));

            // These two maps rely on AutoMapper matching members by name.
            mappingProfile.CreateMap<Domain.UserApplications.AcceptanceHistory, AcceptanceHistoryCacheModel>();
            mappingProfile.CreateMap<Domain.UserApplicationAttachment, UserApplicationAttachmentCacheModel>();
        }

        /// <summary>
        /// An application with times gives a time interval. Otherwise the interval spans StartDate
        /// to EndDate. The .Value calls depend on HasTime.
        /// </summary>
        public Interval<DateTime> GetInterval()
        {
            if (HasTime())
            {
                return new Interval<DateTime>(StartTime.Value, EndTime.Value);
            }
            return new Interval<DateTime>(StartDate, EndDate);
        }

        /// <summary>
        /// Every instance reports itself as an application-sourced time event.
        /// </summary>
        public UserTimeEventOrigin TimeEventOrigin => UserTimeEventOrigin.Application;

        /// <summary>
        /// MemberwiseClone copies field values only, so the copy and the original share the same
        /// Acceptances, Attachments, Overtimes and HrItems lists; adding to one list shows up in
        /// both objects.
        /// </summary>
        public UserApplicationCacheModel ShallowCopy()
        {
            return (UserApplicationCacheModel)this.MemberwiseClone();
        }
    }
}
