/*
 * Stores and moves through their workflow the delegation records held in the EF context, along
 * with their trips, trip work times, attachments and two ordered acceptance queues. Create builds
 * a new delegation: it checks trip projects, assigns a running number and copies the work-time and
 * delegation acceptance paths from the cached request type into queue entries. SetNextStatus later
 * reads those queue entries to choose the next approver or the next status. UpdateWorkTimes turns
 * trip work times into WorkTime rows after a calendar conflict check, and RemoveWorkTimes marks
 * those rows for deletion. None of these methods calls SaveChanges, so every change stays tracked
 * in the context until it is saved elsewhere.
 */
using Application.Controllers;
using Domain.Abstractions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.Core.Models;
using Application.Core.Repositories;
using Application.Core.Repositories.Delegation;
using Application.Core.Solid.Cache;
using Application.DomainExtensions;
using Domain;
using Domain.Delegations;
using Domain.Enums;
using Domain.Helpers;
using Domain.WorkTimes;
using Microsoft.EntityFrameworkCore;
using Application.Core;

namespace Infrastructure.Repositories
{
    internal sealed partial class DelegationRepository : IDelegationRepository
    {
        private readonly IAppDbContext context;
        private readonly IAcceptanceService acceptanceService;
        /// <summary>
        /// Request type definitions keyed by id. Create reads them through Find and GetCache to get
        /// the project dictionary and the acceptance paths.
        /// </summary>
        private readonly ICacheService<Domain.Application, ApplicationBase> applicationCache;
        /// <summary>
        /// Used only by UpdateWorkTimes, which asks it whether a work-time range may be created for
        /// the owner.
        /// </summary>
        private readonly ICalendarEventConflictManager conflictManager;
        /// <summary>
        /// Used only by CanSeeWholeDelegationSection to check whether the user holds the settlement
        /// role.
        /// </summary>
        private readonly IUserRepository userRepository;

        public DelegationRepository(
            IAppDbContext context,
            IAcceptanceService acceptanceService,
            ICacheService<Domain.Application, ApplicationBase> applicationCache,
            ICalendarEventConflictManager conflictManager,
            IUserRepository userRepository)
        {
            this.context = context;
            this.acceptanceService = acceptanceService;
            this.applicationCache = applicationCache;
            this.conflictManager = conflictManager;
            this.userRepository = userRepository;
        }

        /// <summary>
        /// Loads a delegation with its request link, its acceptance queues and each trip's
        /// attachments, work times, other items and project value, or returns null when the id is
        /// unknown. AsSplitQuery sends one SQL query per included collection, so the several
        /// collection includes do not multiply each other's rows in a single join.
        /// </summary>
        public async Task<Delegation?> FindById(int id)
        {
            var result = await this.context.Delegations
                .Include(x => x.UserApplication)
                .Include(c => c.DelegationTrips).ThenInclude(c => c.Attachments)
                .Include(c => c.DelegationTrips).ThenInclude(c => c.WorkTimes)
                .Include(c => c.DelegationTrips).ThenInclude(c => c.Others)
                .Include(c => c.DelegationTrips).ThenInclude(c => c.ProjectDictionaryValue)
                .Include(c => c.DelegationAcceptanceQueues)
                .AsSplitQuery()
                .FirstOrDefaultAsync(c => c.Id == id);
            return result;
        }

        /// <summary>
        /// Finds every trip of the delegation and, for each trip work-time link that carries a
        /// WorkTimeId, loads that WorkTime and marks it for removal. It returns the ids it marked.
        /// Links without a WorkTimeId are skipped. FirstAsync throws if a referenced row does not
        /// exist. Each linked row costs one extra query, and nothing is deleted until the context
        /// is saved.
        /// </summary>
        public async Task<List<int>> RemoveWorkTimes(int delegationId)
        {
            var lst = await this.context.DelegationTrips
                .Include(c => c.WorkTimes)
                .Where(c => c.DelegationId == delegationId).ToListAsync();
            var removedIds = new List<int>();
            foreach (var wt in lst)
            {
                foreach (var tripWorkTime in wt.WorkTimes)
                {
                    if (tripWorkTime.WorkTimeId.HasValue)
                    {
                        var workTime = await this.context.WorkTimes.FirstAsync(c => c.Id == tripWorkTime.WorkTimeId.Value);
                        removedIds.Add(workTime.Id);
                        this.context.WorkTimes.Remove(workTime);
                    }
                }
            }

            return removedIds;
        }

        /// <summary>
        /// Returns false only when all of these hold: the request type uses delegations, it allows
        /// adding only work time, it names a settlement role, and the user lacks that role in the
        /// company. A null application, or any of the conditions failing, gives true.
        /// </summary>
        public bool CanSeeWholeDelegationSection(Guid companyId, string userId, Domain.ApplicationBase application)
        {
            if (application != null && application.UseDelegations && application.DelegationAllowAddingOnlyWorkTime)
            {
                if (application.DelegationRoleThatLeadsSettlementId.HasValue)
                {
                    return this.userRepository.HasUserRole(companyId, userId, application.DelegationRoleThatLeadsSettlementId.Value);
                }
            }

            return true;
        }

        /// <summary>
        /// Advances the delegation's status one step for the acting user. The note is stored first.
        /// The open entries of both acceptance queues are then read, and ProcessAfterStatusChange
        /// applies the transition for the current status. Last, a domain event is raised that
        /// matches the status the delegation ends with. Force makes the current approval step count
        /// as finished even when the acceptance service returns another approver for it.
        /// </summary>
        public async Task SetNextStatus(int delegationId, string userId, Guid companyId, bool force, string? note)
        {
            var delegation = await
                this.context.Delegations
                .Include(x => x.UserApplication)
                .Include(c => c.DelegationAcceptanceQueues)
                .FirstOrDefaultAsync(x => x.Id == delegationId);
            if (delegation == null)
            {
                // A missing id is reported with a plain Exception, not with null.
                throw new Exception("Entity not found");
            }

            // The note is always replaced. A whitespace-only note becomes an empty string, and the
            // next two lines then clear its author and date.
            delegation.Note = note?.Trim();
            delegation.NoteUserId = !string.IsNullOrWhiteSpace(delegation.Note) ? userId : null;
            delegation.NoteCreatedDate = string.IsNullOrWhiteSpace(delegation.Note) ? null : DateTime.Now;

            // Projects the role paths of the delegation's request type, each sorted by Order. Only
            // GetNextStep reads them, so they matter only when an approver has to be looked up.
            var options = await context.Delegations.Select(d => new
            {
                d.Id,
                DelegationAcceptanceRolePath = d.UserApplication.Application.AdditionalAcceptanceRolePath.Cast<IApplicationAcceptanceRolePath>().OrderBy(c => c.Order).ToList(),
                WorkTimeAcceptanceRolePath = d.UserApplication.Application.WorkTimeAcceptanceRolePath.Cast<IApplicationAcceptanceRolePath>().OrderBy(c => c.Order).ToList()
            }).FirstOrDefaultAsync(c => c.Id == delegation.Id);
            // Each queue's current step is its open (not Done) entry with the lowest Order.
            // Setting Done on these tracked entries later in the method is what moves a queue
            // forward.
            var queueRoles = delegation.DelegationAcceptanceQueues.ToList();
            var workTimeAccType =
                queueRoles
                    .Where(c => c.QueueType == DelegationAcceptanceQueueType.WorkTime)
                    .Where(c => !c.Done)
                    .OrderBy(c => c.Order)
                    .FirstOrDefault();
            // The type of the open work-time entry that follows the current one, or null. For
            // example, entries with Orders 0 (Done), 1 and 2 give Order 1 as current and Order 2's
            // type here. It is computed once, before any Done flag changes in this call.
            var nextWorkTimeAccType = workTimeAccType != null ? queueRoles
                    .Where(c => c.QueueType == DelegationAcceptanceQueueType.WorkTime)
                    .Where(c => !c.Done)
                    .Where(c => c.Id != workTimeAccType.Id)
                    .OrderBy(c => c.Order)
                    .FirstOrDefault()?.Type : null;
            var delegationAccType =
                queueRoles
                    .Where(c => c.QueueType == DelegationAcceptanceQueueType.Delegations)
                    .Where(c => !c.Done)
                    .OrderBy(c => c.Order)
                    .FirstOrDefault();
            // Same as the work-time case, but for the delegation queue. A null value means the
            // current delegation step is the last one.
            var nextdelegationAccType = delegationAccType != null ? queueRoles
                .Where(c => c.QueueType == DelegationAcceptanceQueueType.Delegations)
                .Where(c => !c.Done)
                .Where(c => c.Id != delegationAccType.Id)
                .OrderBy(c => c.Order)
                .FirstOrDefault()?.Type : null;

            var ownerId = delegation.UserApplication.OwnerId;
            // Role ids of the acting user and of the delegation's owner, limited to roles of this
            // company. The acceptance service uses them to resolve role-based steps.
            var userRoleIds = await this.context.ApplicationRoleApplicationUser
                .Where(role => role.ApplicationUserId == userId && role.ApplicationRole.CompanyId == companyId)
                .Select(x => x.ApplicationRoleId)
                .ToListAsync();
            var ownerRoleIds = await this.context.ApplicationRoleApplicationUser
                .Where(role => role.ApplicationUserId == ownerId && role.ApplicationRole.CompanyId == companyId)
                .Select(x => x.ApplicationRoleId)
                .ToListAsync();

            // Asks the acceptance service for the approver of a step of the given type. It passes
            // the current assignee and role, so the service works from where the delegation now
            // stands. The result may be null.
            async Task<NextAcceptanceStepResult?> GetNextStep(List<IApplicationAcceptanceRolePath> rolePath, ApplicationAcceptanceType acceptanceType, Application.Core.Repositories.AcceptanceSource acceptanceSource)
            {
                return await this.acceptanceService.GetNextAcceptanceStep(new NextAcceptancePersonOptions
                    (
                        userId,
                        ownerId,
                        companyId,
                        acceptanceType,
                        rolePath,
                        userRoleIds,
                        ownerRoleIds,
                        currentAcceptanceUserId: delegation.AcceptancePersonId,
                        currentRoleId: delegation.AcceptanceRoleId
                    ), acceptanceSource);
            }

            // Without the jump flag, this resolves the current work-time step and returns null
            // when none is open. With the jump flag, it resolves the following step's type. That
            // path dereferences nextWorkTimeAccType, so callers check it for null first.
            async Task<NextAcceptanceStepResult?> NextWorkTimeAccType(bool jumpToNextStep = false)
            {
                if (jumpToNextStep)
                {
                    return await GetNextStep(
                        options.WorkTimeAcceptanceRolePath,
                        nextWorkTimeAccType!.Value,
                        Application.Core.Repositories.AcceptanceSource.Delegations);
                }
                else
                {
                    if (workTimeAccType == null)
                    {
                        return null;
                    }

                    return await GetNextStep(options.WorkTimeAcceptanceRolePath,
                                                                        workTimeAccType.Type,
                                                                        Application.Core.Repositories.AcceptanceSource.Delegations);
                }
            }

            // The delegation-queue counterpart of NextWorkTimeAccType, with the same null rule for
            // the jump path.
            async Task<NextAcceptanceStepResult?> NextDelegationAccType(bool jumpToNextStep = false)
            {
                if (jumpToNextStep)
                {
                    return await GetNextStep(options.DelegationAcceptanceRolePath,
                        nextdelegationAccType!.Value,
                        Application.Core.Repositories.AcceptanceSource.Delegations);
                }
                else
                {
                    if (delegationAccType == null)
                    {
                        return null;
                    }

                    return await GetNextStep(options.DelegationAcceptanceRolePath,
                        delegationAccType.Type,
                        Application.Core.Repositories.AcceptanceSource.Delegations);
                }
            }

            // Applies the workflow transition for the given status. The WorkTimeAcceptance case
            // calls it again with WaitingForAccept, so the end of the work-time path and the
            // choice of the first delegation approver happen in one call.
            async Task ProcessAfterStatusChange(DelegationStatus status)
            {
                // Captured before any assignee change, so history entries record the role that
                // acted rather than the next role.
                var previousRoleId = delegation.AcceptanceRoleId;
                switch (status)
                {
                    // Submission of a new or saved delegation. The status starts as
                    // WorkTimeAcceptance. A Self work-time step skips to WaitingForAccept. A Self
                    // delegation step sets Accepted and takes precedence, because it is checked
                    // second.
                    case DelegationStatus.New:
                    case DelegationStatus.Saved:
                        {
                            delegation.Status = DelegationStatus.WorkTimeAcceptance;
                            if (workTimeAccType != null)
                            {
                                if (workTimeAccType.Type == ApplicationAcceptanceType.Self)
                                {
                                    delegation.Status = DelegationStatus.WaitingForAccept;
                                }
                            }

                            if (delegationAccType != null)
                                if (delegationAccType.Type == ApplicationAcceptanceType.Self)
                                {
                                    delegation.Status = DelegationStatus.Accepted;
                                }

                            // An approver is looked up only when none is assigned yet. If no
                            // work-time approver is found, the delegation drops straight to
                            // WaitingForAccept, and the next block then handles it in the same
                            // pass.
                            if (delegation.Status == DelegationStatus.WorkTimeAcceptance && delegation.AcceptancePersonId == null && !delegation.AcceptanceRoleId.HasValue)
                            {
                                var delNext = await NextWorkTimeAccType();
                                delegation.AcceptancePersonId = delNext?.UserId;
                                delegation.AcceptanceRoleId = delNext?.RoleId;
                                if (!delegation.HasAcceptancePerson())
                                {
                                    delegation.Status = DelegationStatus.WaitingForAccept;
                                }
                            }
                            // Runs also when the block above has just set WaitingForAccept. If the
                            // current delegation step has no approver, it is marked Done and the
                            // following step is tried. If there is no following step, or it also
                            // yields nobody, the delegation is Accepted.
                            if (delegation.Status == DelegationStatus.WaitingForAccept && delegation.AcceptancePersonId == null && !delegation.AcceptanceRoleId.HasValue)
                            {
                                var delNext = await NextDelegationAccType();
                                delegation.AcceptancePersonId = delNext?.UserId;
                                delegation.AcceptanceRoleId = delNext?.RoleId;
                                if (!delegation.HasAcceptancePerson())
                                {
                                    if (delegationAccType != null)
                                    {
                                        delegationAccType.Done = true;
                                    }

                                    if (nextdelegationAccType != null)
                                    {
                                        var del2Next = await NextDelegationAccType(true);
                                        delegation.AcceptancePersonId = del2Next?.UserId;
                                        delegation.AcceptanceRoleId = del2Next?.RoleId;
                                        if (!delegation.HasAcceptancePerson())
                                        {
                                            delegation.Status = DelegationStatus.Accepted;
                                        }
                                    }
                                    else
                                    {
                                        delegation.Status = DelegationStatus.Accepted;
                                    }
                                }
                            }

                            // A single history entry records the resulting status for the whole
                            // submission.
                            delegation.Histories.Add(new AcceptanceDelegationHistory()
                            {
                                Status = delegation.Status,
                                DateTime = DateTime.Now,
                                UserId = userId,
                                RoleId = previousRoleId,
                                Note = note
                            });
                        }
                        break;

                    // Approval by the current delegation approver. The next approver is looked up
                    // from the current assignee's position, and a history entry is written with
                    // the current status.
                    case DelegationStatus.WaitingForAccept:
                        {
                            var delNext = await NextDelegationAccType();
                            delegation.AcceptancePersonId = delNext?.UserId;
                            delegation.AcceptanceRoleId = delNext?.RoleId;
                            AcceptanceDelegationHistory approveHistory = new AcceptanceDelegationHistory()
                            {
                                Status = delegation.Status,
                                DateTime = DateTime.Now,
                                UserId = userId,
                                RoleId = previousRoleId,
                                Note = note
                            };

                            delegation.Histories.Add(approveHistory);
                            // Force discards whatever approver was just found, so the current step
                            // counts as done. The captured parameter is reset so that the
                            // recursive call from the WorkTimeAcceptance case cannot force-skip
                            // the first delegation step too.
                            if (force)
                            {
                                delegation.AcceptancePersonId = null;
                                delegation.AcceptanceRoleId = null;
                                force = false;
                            }

                            // No further approver for this step closes it and tries the following
                            // step's type. The history entry object is already in the list, so
                            // changing its Status to Accepted updates that stored entry.
                            if (!delegation.HasAcceptancePerson())
                            {
                                if (delegationAccType != null)
                                {
                                    delegationAccType.Done = true;
                                }

                                if (nextdelegationAccType != null)
                                {
                                    var del2Next = await NextDelegationAccType(true);
                                    delegation.AcceptancePersonId = del2Next?.UserId;
                                    delegation.AcceptanceRoleId = del2Next?.RoleId;
                                    if (!delegation.HasAcceptancePerson())
                                    {
                                        delegation.Status = DelegationStatus.Accepted;
                                        approveHistory.Status = DelegationStatus.Accepted;
                                    }
                                }
                                else
                                {
                                    delegation.Status = DelegationStatus.Accepted;
                                    approveHistory.Status = DelegationStatus.Accepted;
                                }
                            }
                        }
                        break;

                    // Resubmission after a return goes back to delegation approval. The assignee
                    // is kept, and the history entry carries no role.
                    case DelegationStatus.Returned:
                        {
                            delegation.Status = DelegationStatus.WaitingForAccept;
                            delegation.Histories.Add(new AcceptanceDelegationHistory()
                            {
                                Status = delegation.Status,
                                DateTime = DateTime.Now,
                                UserId = userId,
                                Note = note
                            });
                        }
                        break;
                    // Approval of work time, mirroring the WaitingForAccept case on the work-time
                    // queue. When the work-time path ends, the delegation moves to
                    // WaitingForAccept and recurses to pick a delegation approver. That one
                    // approval therefore leaves two history entries.
                    case DelegationStatus.WorkTimeAcceptance:
                        {
                            var delNext = await NextWorkTimeAccType();
                            delegation.AcceptancePersonId = delNext?.UserId;
                            delegation.AcceptanceRoleId = delNext?.RoleId;
                            AcceptanceDelegationHistory approveHistory = new AcceptanceDelegationHistory()
                            {
                                Status = delegation.Status,
                                DateTime = DateTime.Now,
                                UserId = userId,
                                RoleId = previousRoleId,
                                Note = note
                            };
                            delegation.Histories.Add(approveHistory);
                            if (force)
                            {
                                delegation.AcceptancePersonId = null;
                                delegation.AcceptanceRoleId = null;
                                force = false;
                            }

                            if (!delegation.HasAcceptancePerson())
                            {

                                if (workTimeAccType != null)
                                {
                                    workTimeAccType.Done = true;
                                }

                                // If the following work-time step yields an approver, the status
                                // stays WorkTimeAcceptance with that approver assigned.
                                if (nextWorkTimeAccType != null)
                                {
                                    var del2Next = await NextWorkTimeAccType(jumpToNextStep: true);
                                    delegation.AcceptancePersonId = del2Next?.UserId;
                                    delegation.AcceptanceRoleId = del2Next?.RoleId;
                                    if (!delegation.HasAcceptancePerson())
                                    {
                                        delegation.Status = DelegationStatus.WaitingForAccept;
                                        approveHistory.Status = DelegationStatus.WaitingForAccept;
                                        await ProcessAfterStatusChange(delegation.Status);
                                    }
                                }
                                else
                                {
                                    delegation.Status = DelegationStatus.WaitingForAccept;
                                    approveHistory.Status = DelegationStatus.WaitingForAccept;
                                    await ProcessAfterStatusChange(delegation.Status);
                                }
                            }
                        }
                        break;
                    // Resubmission after work time was returned goes back to work-time approval,
                    // keeping the assignee.
                    case DelegationStatus.ReturnedWorkTime:
                        {
                            delegation.Status = DelegationStatus.WorkTimeAcceptance;
                            delegation.Histories.Add(new AcceptanceDelegationHistory()
                            {
                                Status = delegation.Status,
                                DateTime = DateTime.Now,
                                UserId = userId,
                                Note = note
                            });
                        }
                        break;
                    // Statuses after ReturnedWorkTime up to Canceled (from the obsolete
                    // BookkeepingVerification on) take no workflow action here. This relies on those
                    // enum values being contiguous. Any other value not handled above throws.
                    case > DelegationStatus.ReturnedWorkTime and <= DelegationStatus.Canceled:
                        break;
                    // Statuses outside the handled cases and the contiguous range above stop the
                    // whole call with this exception.
                    default: throw new ArgumentOutOfRangeException();
                }
            }

            // The transition runs on the stored status, and the event below is chosen from the
            // status it produced. For example, a New delegation whose every step is Self ends
            // Accepted and raises DelegationAcceptedEvent.
            await ProcessAfterStatusChange(delegation.Status);
            // Both waiting statuses raise the same wait event, carrying the assigned person and
            // role. Statuses not listed here raise no event.
            switch (delegation.Status)
            {
                case DelegationStatus.WaitingForAccept:
                    delegation.AddDomainEvent(new DelegationWaitedForAcceptEvent(delegation, delegation.AcceptancePersonId, delegation.AcceptanceRoleId));
                    break;
                case DelegationStatus.Accepted:
                    delegation.AddDomainEvent(new DelegationAcceptedEvent(delegation));
                    break;
                case DelegationStatus.Returned:
                    delegation.AddDomainEvent(new DelegationReturnedEvent(delegation, delegation.Note));
                    break;
                case DelegationStatus.WorkTimeAcceptance:
                    delegation.AddDomainEvent(new DelegationWaitedForAcceptEvent(delegation, delegation.AcceptancePersonId, delegation.AcceptanceRoleId));
                    break;
                case DelegationStatus.ReturnedWorkTime:
                    delegation.AddDomainEvent(new DelegationReturnedEvent(delegation, delegation.Note));
                    break;
                case DelegationStatus.Rejected:
                    delegation.AddDomainEvent(new DelegationRejectedEvent(delegation));
                    break;
                case DelegationStatus.Canceled:
                    delegation.AddDomainEvent(new DelegationCanceledEvent(delegation));
                    break;
                case DelegationStatus.Saved:
                    delegation.AddDomainEvent(new DelegationWaitedForAcceptEvent(delegation, delegation.AcceptancePersonId, delegation.AcceptanceRoleId));
                    break;                
            }
        }

        /// <summary>
        /// For each work time of each trip, this builds the full start and end, checks them against
        /// the owner's calendar, and then updates the linked WorkTime or creates a new one. Created
        /// rows go to result.Added and updated rows to result.Updated. A conflict throws at the
        /// first clashing entry, after earlier entries in the loop have already been changed in
        /// memory.
        /// </summary>
        public async Task<DelegationUpdateWorkTimesResult> UpdateWorkTimes(Domain.Delegation delegation, string ownerId, string changedBy, Guid companyId)
        {
            var result = new DelegationUpdateWorkTimesResult();
            foreach (var trip in delegation.DelegationTrips)
            {
                foreach (var workTime in trip.WorkTimes)
                {
                    var startDate = workTime.Entrance.AddDateTime(workTime.StartDate);
                    var endDate = workTime.Exit.AddDateTime(workTime.EndDate);
                    // An exit at or before the entrance is treated as a range that crosses
                    // midnight. For example, 22:00 to 06:00 gives an end on the day after the
                    // start. The end date, not the start date, is the value
                    // that gets moved.
                    if (startDate >= endDate)
                    {
                        endDate = endDate.AddDays(1);
                    }
                    // The range is passed both as whole days and as exact times, with the linked
                    // WorkTimeId as the event id.
                    var canCreate = conflictManager.CanCreateEvent(companyId, new ()
                    {
                        Type = ValidatorType.FromDelegation,
                        UserId = ownerId,
                        EventId = workTime.WorkTimeId,
                        EventStart = startDate.Date,
                        EventEnd = endDate.Date,
                        StartTime = startDate,
                        EndTime = endDate                        
                    });
                    if (!canCreate)
                    {
                        throw new Application.Core.Exceptions.SepException("There is an application within the given period that can not occur at the same time");

                    }
                    // A positive Id means the trip work-time link already exists, so its WorkTime
                    // is looked up by WorkTimeId.
                    if (workTime.Id > 0)
                    {
                        var workTm = await context.WorkTimes.FirstOrDefaultAsync(c => c.Id == workTime.WorkTimeId);
                        if (workTm == null)
                        {
                            // a delegation that was not approved yet might have no worktimes
                            workTm = new WorkTime()
                            {
                                CompanyId = companyId,
                                UserId = ownerId,
                                TimeType = WorkTimeType.Delegation,
                                Day = workTime.StartDate,
                                StartDate = startDate,
                                EndDate = endDate,
                                LastModified = DateTime.Now,
                                Origin = WorkTimeOrigin.Delegation
                            };
                            result.Added.Add(workTm);
                            workTime.WorkTime = workTm;
                        }
                        else
                        {
                            // The change history keeps the old and new entrance and exit as times
                            // of day. The old values come from the row before it is overwritten
                            // below, so this entry must be built first.
                            var changeHistories = workTm!.ChangeHistories;
                            var changeItem = new WorkTimeChangeHistory()
                            {
                                UserId = changedBy,
                                CreatedDate = DateTime.Now,
                                EntranceAfter = workTime.Entrance,
                                EntranceBefore = workTm.StartDate?.TimeOfDay,
                                ExitAfter = workTime.Exit,
                                ExitBefore = workTm.EndDate?.TimeOfDay,

                            };
                            changeHistories.Add(changeItem);
                            workTm.Day = workTime.StartDate.Date; // must be the date of the work time, not of the delegation changes history
                            workTm.StartDate = startDate;
                            workTm.EndDate = endDate;
                            workTm.LastModified = DateTime.Now;
                            result.Updated.Add(workTm);
                        }
                    }
                    else
                    {
                        // A new link gets a fresh WorkTime through the navigation property, so the
                        // key is filled in when the context saves both.
                        var newWorkTime = new WorkTime()
                        {
                            CompanyId = companyId,
                            UserId = ownerId,
                            TimeType = WorkTimeType.Delegation,
                            Day = workTime.StartDate.Date,
                            StartDate = startDate,
                            EndDate = endDate,
                            LastModified = DateTime.Now,
                            Origin = WorkTimeOrigin.Delegation
                        };
                        result.Added.Add(newWorkTime);
                        workTime.WorkTime = newWorkTime;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Adds one attachment per uploaded file to the trip. A null file throws
        /// ArgumentNullException, and a zero-length file throws a plain Exception. Attachments
        /// added before a failing item stay on the trip.
        /// </summary>
        public void CreateAttachments(DelegationTrip trip, ICollection<DelegationAttachmentCreateResource> attachments, string userId)
        {
            if (attachments.Count == 0)
            {
                return;
            }

            foreach (var attachment in attachments)
            {
                var file = attachment.File;
                if (file == null) throw new ArgumentNullException(nameof(file));
                if (file.Length <= 0) throw new Exception("Empty file");
                var attach = new DelegationAttachment
                {
                    Description = attachment.Description,
                    Section = attachment.Section,
                    Name = attachment.Name,
                    CreatedDate = DateTime.Now,
                    CreatedUser = userId
                };

                // Name and description are cut to their first 255 characters, for example a
                // 300-character name keeps characters 0 to 254.
                if (attach.Name is { Length: > 255 })
                {
                    attach.Name = attach.Name[..255];
                }

                if (attach.Description is { Length: > 255 })
                {
                    attach.Description = attach.Description[..255];
                }

                var dataFile = new DelegationAttachmentFile
                {
                    File = file
                };
                attach.File = dataFile;
                // The size is taken from the file's own length, not from the request.
                attach.Size = file.Length;
                attach.Type = attachment.ContentType;
                trip.Attachments.Add(attach);
            }
        }

        /// <summary>
        /// A project named on a trip must be a value of the request type's project (MPK) dictionary.
        /// </summary>
        private async Task ValidateTripProjects(ApplicationBase applicationDefinition, IEnumerable<UpdateDelegationTripResource> trips)
        {
            // Duplicate ids are removed so that they match the row count below. For example, trips
            // naming projects 5, 5 and 9 give [5, 9], and both must be values of the dictionary
            // for the count to be 2.
            var projectIds = trips.Where(t => t.ProjectDictionaryValueId.HasValue).Select(t => t.ProjectDictionaryValueId!.Value).Distinct().ToList();
            // Trips with no project pass, even when the request type has no project dictionary.
            if (projectIds.Count == 0)
                return;

            var dictionaryId = applicationDefinition?.DelegationProjectDictionaryId;
            // Without a project dictionary, or with no definition at all, the known count is 0, so
            // any named project fails the check.
            var known = dictionaryId is null
                ? 0
                : await context.HrComponentDictionaryValue.CountAsync(v => v.HrComponentDictionaryId == dictionaryId && projectIds.Contains(v.Id));
            if (known != projectIds.Count)
                throw new Application.Core.Exceptions.SepException("The project of a trip is not a value of the project dictionary of the request type");
        }

        /// <summary>
        /// Builds a new delegation from the request model and its trips, without adding it to the
        /// context. Projects are checked first, then the number, trips and acceptance queues are
        /// set. A delegation with no trips starts as Saved, and one with trips starts as New.
        /// </summary>
        public async Task<Delegation> Create(DelegationOptions model, IEnumerable<UpdateDelegationTripResource> trips, int applicationDefinitionId, string userId,
        Guid companyId, string ownerId, int userApplicationId)
        {
            var lstTrips = trips.ToArray();
            
            var applicationDefinition = this.applicationCache.Find(applicationDefinitionId);
            await this.ValidateTripProjects(applicationDefinition, lstTrips);

            var delegation = new Delegation
            {
                DelegationSettlementDate = model.DelegationSettlementDate.ToDateTime("yyyy-MM-dd"),
                Status = lstTrips.Length == 0 ? DelegationStatus.Saved : DelegationStatus.New,
                TotalCost = model.TotalCost,
                BankAccount = model.BankAccount?.Trim(),
                DietAmount = model.DietAmount,
                KmMopedAmount = model.KmMopedAmount,
                KmMotorcycleAmount = model.KmMotorcycleAmount,
                KmCarBiggerAmount = model.KmCarBiggerAmount,
                KmCarSmallerAmount = model.KmCarSmallerAmount,
                CompanyId = companyId,
                DelegationExchangeRateCalculateMethod = model.DelegationExchangeRateCalculateMethod,
                DelegationDietCurrencySource = model.DelegationDietCurrencySource,
                OtherCostCurrencySource = model.OtherCostCurrencySource,
                HideAccounting = model.HideAccounting,
                DelegationFormatNumber = model.DelegationFormatNumber,
            };

            var date = DateTime.Today;
            int nextNo = 0;
            // Numbering uses the month and year of the earliest trip start, or today's when there
            // are no trips.
            var delegationMonth = lstTrips.Length == 0 ? date.Month : lstTrips.MinBy(x => x.StartDate)!.StartDate.ToDateTime().Month;
            var delegationYear = lstTrips.Length == 0 ? date.Year : lstTrips.MinBy(x => x.StartDate)!.StartDate.ToDateTime().Year;
            // The next number is the highest existing number for the same format and period, plus
            // one. NRYYYY counts per year and NRMMYYYY per month and year. For example, NRMMYYYY
            // with numbers 1 to 4 already in that month gives 5. No earlier delegation gives 0, so
            // 1. Other formats always get 1.
            switch (model.DelegationFormatNumber)
            {
                case DelegationFormatNumber.NRYYYY:
                    nextNo = await this.context.Delegations
                                 .Where(c => c.DelegationYear == delegationYear && c.DelegationFormatNumber == DelegationFormatNumber.NRYYYY)
                                 .Select(d => d.DelegationNumber)
                                 .OrderByDescending(o => o)
                                 .FirstOrDefaultAsync();
                    break;
                case DelegationFormatNumber.NRMMYYYY:
                    nextNo = await this.context.Delegations
                                 .Where(c => c.DelegationMonth == delegationMonth && c.DelegationYear == delegationYear && c.DelegationFormatNumber == DelegationFormatNumber.NRMMYYYY)
                                 .Select(d => d.DelegationNumber)
                                 .OrderByDescending(o => o)
                                 .FirstOrDefaultAsync();
                    break;
            }
            delegation.DelegationYear = delegationYear;
            delegation.DelegationMonth = delegationMonth;
            delegation.DelegationNumber = nextNo + 1;

            // Each trip is mapped from its resource, then receives its attachments and work times
            // before it is added.
            foreach (var t in lstTrips)
            {
                var trip = new DelegationTrip();
                DelegationCreateResourceMapper.ApplyUpdate(trip, t);
                this.CreateAttachments(trip, t.CreatedAttachments, userId);
                trip.UpdateWorkTimes(t.WorkTimes);
                delegation.DelegationTrips.Add(trip);
            }
            // First throws if the definition id is not in the cache. Each path is copied to a new
            // list by ToList, so the additions below do not change the cached definition.
            var options = this.applicationCache.GetCache().Select(d => new
            {
                Id = d.Id,
                DelegationAcceptanceRolePath = d.AdditionalAcceptanceQueue.OrderBy(c => c.Order).ToList(),
                WorkTimeAcceptanceRolePath = d.WorkTimeAcceptanceQueue.OrderBy(c => c.Order).ToList()
            }).First(c => c.Id == applicationDefinitionId);
            // An empty path becomes a single Structure step at Order 0. As a result, each new
            // delegation has at least one open entry in each queue for SetNextStatus to resolve.
            if (options.DelegationAcceptanceRolePath.Count == 0)
            {
                options.DelegationAcceptanceRolePath.Add(new ApplicationAdditionalAcceptanceRoleQueue()
                {
                    Order = 0,
                    Type = ApplicationAcceptanceType.Structure
                });
            }
            
            if (options.WorkTimeAcceptanceRolePath.Count == 0)
            {
                options.WorkTimeAcceptanceRolePath.Add(new ApplicationDelegationWorkTimeAcceptanceRoleQueue()
                {
                    Order = 0,
                    Type = ApplicationAcceptanceType.Structure
                });
            }

            // Queue entries copy Order and Type from the request type and are tagged with their
            // queue, which SetNextStatus filters on.
            options.DelegationAcceptanceRolePath.ForEach(q =>
            {
                delegation.DelegationAcceptanceQueues.Add(new DelegationAcceptanceQueue
                {
                    Order = q.Order,
                    QueueType = DelegationAcceptanceQueueType.Delegations,
                    Type = q.Type
                });
            });
            options.WorkTimeAcceptanceRolePath.ForEach(q =>
            {
                delegation.DelegationAcceptanceQueues.Add(new DelegationAcceptanceQueue
                {
                    Order = q.Order,
                    QueueType = DelegationAcceptanceQueueType.WorkTime,
                    Type = q.Type
                });
            });

            delegation.AddDomainEvent(new DelegationCreatedEvent(delegation));
            return delegation;
        }
    }
}
