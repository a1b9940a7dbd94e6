/*
 * Runs the follow-up work when a user application is accepted, inside one MediatR notification
 * handler. Handle loads the company's overtime configuration once and hands it to both overtime
 * steps. It then runs each step in its own try/catch, so a failing step is only logged and the
 * later steps still run; only the cancellation step rethrows. The steps write HR component values
 * through CreateHrComponentValueCommand, copy attachments into file-manager folders, mark
 * delegation advance payments as accepted, recalculate overtime, publish resource operations and
 * cancel a linked application. Steps that need the application's database Id save the shared
 * dbContext first when that Id is still 0, so the order of the calls decides what each step can
 * see.
 */
using Application.Abstractions;
using Application.Core;
using Application.Core.Container;
using Application.Core.Exceptions;
using Application.Core.Models;
using Application.Core.Repositories;
using Application.Core.Repositories.Overtimes;
using Application.Core.Solid.Cache;
using Application.Core.Solid.HrComponent;
using Application.CaApplication.ApplicationHrItems.Commands.ApplicationHrItemsCreateSnapshot;
using Application.CaApplication.FileManagers.Commands.CreateFileManagerFile;
using Application.CaApplication.HrComponentValues.Commands.CreateHrComponentValue;
using Application.CaApplication.UserApplications.Commands;
using Application.Controllers.ViewModels;
using Application.Signalr;
using Broker.Messages;
using Domain;
using Domain.Abstractions;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using static Domain.Helpers.StaticTranslations;
using Domain.Resources;
using Domain.UserApplications;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Application.CaApplication.UserApplications.EventHandlers
{
    #region UserApplicationAcceptedEventHandler

    /// <summary>
    /// Handles UserApplicationAcceptedEvent. All collaborators come in through the primary
    /// constructor, and the steps share the same dbContext instance, so tracked changes made by one
    /// step are written by any later SaveChangesAsync in another step.
    /// </summary>
    public class UserApplicationAcceptedEventHandler(
            ILogger<UserApplicationAcceptedEventHandler> logger,
            MediatR.ISender mediator,
            IAppDbContext dbContext,
            IAppHubService hub,
            ICache userCache,
            ICurrentUserService currentUserService,
            ICompanyRepository companyRepository,
            IOvertimeManager overtimeManager,
            MediatR.IPublisher publisher,
            IUserApplicationRepository userApplicationRepository,
            IUserApplicationOvertimeService userApplicationOvertimeService,
            ICacheManager cacheManager)
        : MediatR.INotificationHandler<UserApplicationAcceptedEvent>
    {
        public async Task Handle(UserApplicationAcceptedEvent notification, CancellationToken cancellationToken)
        {
            logger.LogInformation("Domain Event: {DomainEvent}", notification.GetType().Name);

            // The result may be null. Both overtime steps accept a nullable configuration and
            // return early on null.
            var overtimeConfig = await overtimeManager.TryGetOvertimeConfig(notification.UserApplication.CompanyId);

            try
            {
                await PublishHrValues(notification, cancellationToken);
            }
            catch (Exception e)
            {
                logger.LogError("UserApplicationAcceptedEventHandler.Handle.PublishHrValues: {Exception}", e);
            }

            try
            {
                await CloneAttachmentsToCloudModule(notification, cancellationToken);
            }
            catch (Exception e)
            {
                logger.LogError("UserApplicationAcceptedEventHandler.Handle.CloneAttachmentsToCloudModule: {Exception}", e);
            }

            try
            {
                await AcceptDelegationAdvancePayments(notification, cancellationToken);
            }
            catch (Exception e)
            {
                logger.LogError("UserApplicationAcceptedEventHandler.Handle.AcceptDelegationAdvancePayments: {Exception}", e);
            }

            try
            {
                await RecalculateOvertimeBalance(notification, overtimeConfig, cancellationToken);
            }
            catch (Exception e)
            {
                logger.LogError("UserApplicationAcceptedEventHandler.Handle.RecalculateOvertimeBalance: {Exception}", e);
            }

            try
            {
                await ExecuteResourceCommands(notification, cancellationToken);
            }
            catch (Exception e)
            {
                logger.LogError("UserApplicationAcceptedEventHandler.Handle.ExecuteResourceCommands: {Exception}", e);
            }

            try
            {
                await CalculateUserApplicationOvertimeBalance(notification, overtimeConfig, cancellationToken);
            }
            catch (Exception e)
            {
                logger.LogError("UserApplicationAcceptedEventHandler.Handle.CalculateUserApplicationOvertimeBalance: {Exception}", e);
            }

            try
            {
                await PublishFinalBonusWorkflowValuesToHrElement(notification, cancellationToken);
            }
            catch (Exception e)
            {
                logger.LogError("UserApplicationAcceptedEventHandler.Handle.PublishFinalBonusWorkflowValuesToHrElement: {Exception}", e);
            }

            try
            {
                // This is the only step whose exception is rethrown, so a failed cancellation
                // reaches whoever published the event. All the earlier steps have already run by
                // then.
                if (notification.UserApplication.UserApplicationToCancelId.HasValue)
                    await UserApplicationCancellation(notification, cancellationToken);
            }
            catch (Exception e)
            {

                logger.LogError("UserApplicationAcceptedEventHandler.Handle.UserApplicationCancellation: {Exception}", e);
                throw;
            }

        }

        private async Task UserApplicationCancellation(UserApplicationAcceptedEvent notification, CancellationToken cancellationToken)
        {
            if (!notification.UserApplication.UserApplicationToCancelId.HasValue)
                return;

            // AllForPeriod falls back to false when the application leaves
            // UserApplicationToCancelAllForPeriod unset.
            var result = await mediator.Send(new CancelOwnUserApplicationCommand(notification.UserApplication.UserApplicationToCancelId.Value,
            new ApplicationChangeStatusViewModel()
            {
                AllForPeriod = notification.UserApplication.UserApplicationToCancelAllForPeriod.GetValueOrDefault(),
            },
            false, false, true), cancellationToken);

            // A failed result becomes a UserApplicationException. Handle logs it a second time and
            // rethrows it.
            if (result.Failed)
            {
                logger.LogError(result.FirstError!);
                throw new UserApplicationException(result.FirstError!);
            }
        }
        /// <summary>
        /// Writes each employee line's final bonus percent as a value of the accepted-bonus HR
        /// element configured on the application definition.
        /// </summary>
        private async Task PublishFinalBonusWorkflowValuesToHrElement(UserApplicationAcceptedEvent notification, CancellationToken cancellationToken)
        {
            var bonusWorkflowData = notification.UserApplication.BonusWorkflowData;
            // With no bonus data, or no lines, there is nothing to publish and the database is not
            // queried.
            if (bonusWorkflowData == null || bonusWorkflowData.Lines.Count == 0)
                return;

            var application = await dbContext.Applications.AsNoTracking()
                .Include(x => x.BonusConfiguration)
                .FirstOrDefaultAsync(x => x.Id == notification.UserApplication.ApplicationId, cancellationToken);

            // A missing application, bonus configuration, element or element Id is logged and ends
            // the step without throwing.
            var acceptedBonusAmountHrElement = application?.BonusConfiguration?.AcceptedBonusAmountHrElement;
            if (acceptedBonusAmountHrElement == null || acceptedBonusAmountHrElement.Id == null)
            {
                logger.LogError("Accepted bonus HR component is not configured. Cannot publish bonus workflow values.");
                return;
            }

            // Lines whose FinalBonusPercent is null are skipped, so only decided bonuses are
            // written.
            foreach (var line in bonusWorkflowData.Lines.Where(x => x.FinalBonusPercent.HasValue))
            {
                // The command targets the element's parent when it has one, and the value Id is
                // always the element itself. For example, element 12 with parent 5 gives a command
                // for component 5 carrying one Set value for 12. InvariantCulture keeps 12.5 as
                // "12.5" whatever the server culture is.
                var command = new CreateHrComponentValueCommand
                {
                    DataIndex = 0,
                    ValueIndex = 0,
                    Guid = Guid.NewGuid(),
                    UserId = line.EmployeeId,
                    StartDate = notification.UserApplication.StartDate.ToUnixTimestamp(),
                    HrComponentId = acceptedBonusAmountHrElement.ParentId ?? acceptedBonusAmountHrElement.Id!.Value,
                    CommandType = UserApplicationHrValueCommandType.None,
                    Values =
                    [
                        new HrComponentValueDto
                        {
                            Id = acceptedBonusAmountHrElement.Id!.Value,
                            OperationType = HrDataOperationType.Set,
                            Value = line.FinalBonusPercent!.Value.ToString(CultureInfo.InvariantCulture)
                        }
                    ]
                };

                // Commands are sent one line at a time. If one throws, the lines after it are not
                // written, but the lines already sent stay written.
                await mediator.Send(command, cancellationToken);
            }
        }

        /// <summary>
        /// Creates an overtime balance for this application through the overtime service. If that
        /// fails, the application is rejected.
        /// </summary>
        private async Task CalculateUserApplicationOvertimeBalance(UserApplicationAcceptedEvent notification, CompanyOvertimeConfiguration? overtimeConfiguration, CancellationToken cancellationToken)
        {
            // Calculation must also be switched on in a work-time configuration of the same
            // company that names this application's definition as its overtime application.
            var calculationEnabled = await dbContext.WorkTimeConfigurations.AnyAsync(x =>
                       x.CompanyId == notification.UserApplication.CompanyId &&
                       x.OvertimeApplicationId == notification.UserApplication.ApplicationId && x.OvertimeApplicationSwitch, cancellationToken);


            // This step returns when the calculation type is Disabled, and
            // RecalculateOvertimeBalance returns when it is not Disabled. For any one
            // configuration, at most one of the two steps does any work.
            if (overtimeConfiguration == null || overtimeConfiguration.CalculationType == OvertimeCalculationType.Disabled || !calculationEnabled)
                return;

            // Saving gives a new application its Id before the balance service uses it.
            if (notification.UserApplication.Id == 0)
                await dbContext.SaveChangesAsync(cancellationToken);

            var result = await userApplicationOvertimeService.CreateBalanceAsync(notification.UserApplication, cancellationToken);
            if (result.Failed)
            {
                logger.LogError(result.FirstError!);
                // The rejecting user is the user of the earliest acceptance by DateTime. When
                // there are no acceptances, the owner is used.
                await userApplicationRepository.Reject(notification.UserApplication, notification.UserApplication
                        .Acceptances.OrderBy(x => x.DateTime).FirstOrDefault()?.UserId ?? notification.UserApplication.OwnerId, result.FirstError!);
            }
        }

        /// <summary>
        /// Re-reads the stored resource settings of the application and publishes them as an
        /// ExecuteResourceEvent.
        /// </summary>
        private async Task ExecuteResourceCommands(UserApplicationAcceptedEvent notification, CancellationToken cancellationToken)
        {
            // The query below looks up the application by Id, so a new application has to be saved
            // first to get one.
            if (notification.UserApplication.Id == 0)
                await dbContext.SaveChangesAsync(cancellationToken);

            // Only ResourceBlocked and the resource operations are projected. AsNoTracking keeps
            // these rows out of the change tracker.
            var resource = await dbContext.UserApplications
                .AsNoTracking()
                .Where(x => x.Id == notification.UserApplication.Id)
                .Select(x => new { x.ResourceBlocked, ResourceOperations = x.ResourceOperations.ToList() })
                .FirstOrDefaultAsync(cancellationToken);

            // When no row matches, no event is published.
            if (resource is not null)
                await publisher.Publish(new ExecuteResourceEvent(resource.ResourceOperations, resource.ResourceBlocked), cancellationToken);
        }

        /// <summary>
        /// Recalculates one day of overtime for the owner when the application is one of the
        /// configured collect applications and automatic calculation is Disabled.
        /// </summary>
        private async Task RecalculateOvertimeBalance(UserApplicationAcceptedEvent notification, CompanyOvertimeConfiguration? overtimeConfiguration, CancellationToken cancellationToken)
        {
            if (overtimeConfiguration is null)
                return;

            // The loaded navigation's Id takes priority. The foreign key is used when the
            // navigation is not loaded.
            var resolvedApplicationId = notification.UserApplication.Application?.Id ?? notification.UserApplication.ApplicationId;
            // The step continues only when the application matches the day, hour or holiday-hour
            // collect application and the calculation type is Disabled. Any other case returns
            // here.
            if (!(overtimeConfiguration.DayCollectApplicationId == resolvedApplicationId || overtimeConfiguration.HourCollectApplicationId == resolvedApplicationId
                || overtimeConfiguration.HolidayHourCollectApplicationId == resolvedApplicationId) || overtimeConfiguration.CalculationType != OvertimeCalculationType.Disabled)
                return;

            // The company comes from the current user, not from the application. A missing company
            // throws, and Handle logs it.
            var companyId = currentUserService.CompanyId ?? throw new SepException($"companyId cannot be null");
            // The configuration is loaded again for that company, and only its StartDate is used.
            // Without a start date, nothing is recalculated.
            var startDate = (await overtimeManager.TryGetOvertimeConfig(companyId))?.StartDate;

            if (startDate == null)
                return;

            // Only the day of the application's StartDate is recalculated, for the application's
            // owner.
            await overtimeManager.CalculateDay(notification.UserApplication.StartDate, notification.UserApplication.OwnerId, companyId);
        }




        /// <summary>
        /// Marks the delegation advance payments linked to this application as accepted and records
        /// the change in their changelogs.
        /// </summary>
        private async Task AcceptDelegationAdvancePayments(UserApplicationAcceptedEvent notification, CancellationToken cancellationToken)
        {
            // Without an Id, no payment can point at the application. The first save for a new
            // application happens in ExecuteResourceCommands, which Handle calls after this step.
            if (notification.UserApplication.Id == 0)
                return;

            // These rows are tracked, unlike most queries in this handler, so the edits below can
            // be saved by the shared context. This method does not save them itself.
            var delegations = await dbContext.UserApplicationDelegationAdvancePayments.Where(x => x.AcceptanceUserApplicationId == notification.UserApplication.Id).ToListAsync(cancellationToken);

            foreach (var delegation in delegations)
            {
                delegation.Status = UserApplicationDelegationAdvancePaymentStatus.Accepted;
                // Each changelog entry copies the payment's current amount, date and exchange
                // office, together with the new Accepted status.
                delegation.Changelogs.Add(new()
                {
                    Status = UserApplicationDelegationAdvancePaymentStatus.Accepted,
                    DelegationAdvancePayment = delegation.DelegationAdvancePayment,
                    Date = delegation.Date,
                    CurrencyRateExchangeOffice = delegation.CurrencyRateExchangeOffice
                });
            }
        }


        /// <summary>
        /// Copies the application's attachments into file-manager folders. It uses only attachment
        /// definitions of this application that have a cloud directory, and names each copy after
        /// its definition.
        /// </summary>
        private async Task CloneAttachmentsToCloudModule(UserApplicationAcceptedEvent notification, CancellationToken cancellationToken)
        {
            // Every copy needs the current user as creator or as a fallback creator, so the step
            // throws without one.
            if (currentUserService.UserId is null)
                throw new SepException("Current user cannot be null. [UserApplicationAcceptedEventHandler.Handle.CloneAttachmentsToCloudModule]");

            var definitionId = notification.UserApplication.Application?.Id ?? notification.UserApplication.ApplicationId;
            // The query picks definitions of this application with a non-empty CloudDir. When
            // there are none, nothing is copied and the later queries do not run.
            var applicationDefinitions = await dbContext.AttachmentDefinitions
                .Select(x => new
                {
                    x.Id,
                    x.ApplicationId,
                    x.CloudDir,
                    x.Name
                })
                .Where(x => x.ApplicationId == definitionId && x.CloudDir != null && x.CloudDir != string.Empty)
                .ToListAsync(cancellationToken);

            if (applicationDefinitions.Count == 0)
                return;

            var confIds = applicationDefinitions.Select(x => x.Id).ToList();

            var attachments = new List<CreateFileManagerFileCommand>();

            var uua = notification.UserApplication;


            // The local time, formatted down to the minute, is shared by every file name built in
            // this call.
            string fileSuffix = DateTime.Now.ToString("yyyyMMddHHmm");

            #region UserApplicationAttachments


            // The counter is shared by all three attachment sources. For example, definition
            // "Contract" gives Contract_{first}_{last}_{suffix}1 and then
            // Contract_{first}_{last}_{suffix}2, so copies made in one call get different names.
            int index = 0;
            var owner = userCache.Find(uua.OwnerId);
            string NextName(string fileName) => $"{fileName}_{owner.FirstName}_{owner.LastName}_{fileSuffix}{++index}";
            // Attachments with Id 0 exist only in memory. The database query below cannot return
            // them, so they are taken from the event's entity.
            var names = uua.Attachments
                .Where(x => x.Id == 0)
                .ToList();

            foreach (var attachment in names)
            {
                // Attachments without a definition, or whose definition has no cloud directory,
                // are skipped. These copies belong to the current user, while the stored
                // attachments below go to the owner.
                if (attachment.Attachment is not null && attachment.Attachment.DefinitionId.HasValue)
                {
                    var def = applicationDefinitions.FirstOrDefault(x => x.Id == attachment.Attachment.DefinitionId.Value);

                    if (def is not null)
                    {
                        var name = NextName(def.Name);
                        attachments.Add(new CreateFileManagerFileCommand
                        {
                            Bytes = attachment.Attachment.File,
                            Size = attachment.Attachment.Size,
                            Type = attachment.Attachment.Type,
                            CreatedBy = currentUserService.UserId,
                            UserId = currentUserService.UserId,
                            FileName = name,
                            Path = def.CloudDir
                        });
                    }
                }
            }


            // Stored attachments of this application whose definition is one of the cloud-enabled
            // definitions.
            var application_attachments = await dbContext
              .UserApplicationAttachments
              .Include(x => x.Attachment)
              .Where(x => x.UserApplicationId == notification.UserApplication.Id)
              .Where(x => x.Attachment.DefinitionId != null)
              .AsNoTracking()
              .Where(x => confIds.Contains(x.Attachment.DefinitionId!.Value))
              .ToListAsync(cancellationToken);

            foreach (var attachment in application_attachments)
            {
                // First cannot miss here, because the query kept only definition Ids found in
                // confIds.
                var def = applicationDefinitions.First(x => attachment.Attachment.DefinitionId == x.Id);
                var clone = new CreateFileManagerFileCommand
                {
                    Bytes = attachment.Attachment.File,
                    Size = attachment.Attachment.Size,
                    Type = attachment.Attachment.Type,
                    UserId = uua.OwnerId,
                    CreatedBy = attachment.CreatedBy ?? currentUserService.UserId,
                    FileName = NextName(def.Name),
                    Path = def.CloudDir
                };

                attachments.Add(clone);
            }

            #endregion

            #region UserApplicationHrValueAttachment

            // Files attached to HR values carry their definition Id directly, and the same
            // cloud-definition filter is applied to them.
            var application_HrValuesAttachments = await dbContext
                .UserApplicationHrValueAttachments
                .Where(x => x.UserApplicationId == notification.UserApplication.Id)
                .Where(x => x.AttachmentDefinitionId != null)
                .AsNoTracking()
                .Where(x => confIds.Contains(x.AttachmentDefinitionId!.Value))
                .ToListAsync(cancellationToken);

            foreach (var attachment in application_HrValuesAttachments)
            {
                var def = applicationDefinitions.First(x => attachment.AttachmentDefinitionId == x.Id);
                var clone = new CreateFileManagerFileCommand
                {
                    Bytes = attachment.File,
                    Size = attachment.Size,
                    Type = attachment.Type,
                    UserId = uua.OwnerId,
                    CreatedBy = attachment.CreatedBy,
                    FileName = NextName(def.Name),
                    Path = def.CloudDir
                };

                attachments.Add(clone);
            }


            // Files are sent only after all three lists are built, and one at a time. A failing
            // send stops the remaining copies, but the files already created stay.
            foreach (var attachment in attachments)
                await mediator.Send(attachment, cancellationToken);

            #endregion
        }

        /// <summary>
        /// Writes the application's HR values to the owner's HR components, grouped into one
        /// CreateHrComponentValueCommand per data entry. Afterwards it refreshes the owner's data
        /// on the hub.
        /// </summary>
        private async Task PublishHrValues(UserApplicationAcceptedEvent notification, CancellationToken cancellationToken)
        {
            // The in-memory values are preferred. A stored application with an empty collection
            // loads its values from the database instead.
            ICollection<UserApplicationHrValue> hrValues = notification.UserApplication.HrValues;

            if (hrValues.Count == 0 && notification.UserApplication.Id > 0)
            {
                hrValues = await dbContext.UserApplicationHrValues.AsNoTracking()
                    .Where(x => x.UserApplicationId == notification.UserApplication.Id)
                    .ToListAsync(cancellationToken);
            }

            // Values of virtual HR components cached for this company are dropped before
            // publishing.
            var virtualHrComponentIds = cacheManager.HrComponentCache.GetCache()
                .OfType<HrComponentVirtualCacheModel>()
                .Where(x => x.CompanyId == notification.UserApplication.CompanyId)
                .Select(x => x.Id);

            hrValues = hrValues
                .Where(x => !virtualHrComponentIds.Contains(x.HrComponentModelId))
                .ToList();


            if (hrValues.Count > 0)
            {
                // These are parent Ids, and they can include null for values that have no parent.
                var hrComponentIds = hrValues.Select(x => x.HrComponentModelParentId);

                // If any grouped element maps the same attribute more than once, publishing is
                // refused. The user of the latest acceptance is notified, and the exception is
                // logged by Handle.
                if (await dbContext.HrAttributeToElement
                    .AsNoTracking()
                    .Where(x => hrComponentIds.Contains(x.GroupedElementId))
                    .GroupBy(x => new { x.GroupedElementId, x.AttributeId })
                    .AnyAsync(x => x.Count() > 1, cancellationToken))
                {
                    await hub.SendToastAsync(new ToastNotificationTargeted
                    {
                        CompanyId = notification.UserApplication.CompanyId,
                        Type = ToastNotificationType.Error,
                        TranslationKey = ToastKeys.PublishHrValuesAreNotAllowed,
                        Recipients =
                        [
                            notification.UserApplication.Acceptances.OrderByDescending(x => x.Id).FirstOrDefault()?.UserId
                        ]
                    }, cancellationToken);

                    throw new SepException("Publish hr values are not allowed.");
                }

                // A snapshot of the application's HR items is taken before any value is written.
                await mediator.Send(new ApplicationHrItemsCreateSnapshotCommand(notification.UserApplication), cancellationToken);

                // Values without a parent are grouped by component and entry key. Order is part of
                // the key, so it keeps groups apart even though it is never copied into the
                // command.
                foreach (var dataGroup in hrValues.Where(x => !x.HrComponentModelParentId.HasValue).ToLookup(x => new { x.HrComponentModelId, x.Guid, x.StartDate, x.EndDate, x.ValueIndex, x.Order, x.CommandType, x.DataIndex }))
                {
                    var command = new CreateHrComponentValueCommand
                    {
                        DataIndex = dataGroup.Key.DataIndex,
                        Guid = dataGroup.Key.Guid,
                        UserId = notification.UserApplication.OwnerId,
                        StartDate = dataGroup.Key.StartDate?.ToUnixTimestamp(),
                        EndDate = dataGroup.Key.EndDate?.ToUnixTimestamp(),
                        ValueIndex = dataGroup.Key.ValueIndex
                    };

                    command.HrComponentId = dataGroup.Key.HrComponentModelId;
                    command.CommandType = dataGroup.Key.CommandType;
                    command.Values = dataGroup
                        .Select(x => new HrComponentValueDto
                        {
                            Id = x.HrComponentModelId,
                            Value = x.Value,
                            OperationType = x.OperationType,
                        })
                        .ToList();


                    await mediator.Send(command, cancellationToken);
                }

                // Child values are grouped under their parent. For example, children 7 and 8 of
                // parent 3 with the same Guid, dates, indexes, order and command type become one
                // command for component 3 with two values, whose Ids are 7 and 8.
                foreach (var dataGroup in hrValues.Where(x => x.HrComponentModelParentId.HasValue).ToLookup(x => new { x.HrComponentModelParentId, x.Guid, x.StartDate, x.EndDate, x.ValueIndex, x.Order, x.CommandType, x.DataIndex }))
                {
                    var command = new CreateHrComponentValueCommand
                    {
                        DataIndex = dataGroup.Key.DataIndex,
                        Guid = dataGroup.Key.Guid,
                        UserId = notification.UserApplication.OwnerId,
                        StartDate = dataGroup.Key.StartDate?.ToUnixTimestamp(),
                        EndDate = dataGroup.Key.EndDate?.ToUnixTimestamp(),
                        ValueIndex = dataGroup.Key.ValueIndex
                    };

                    command.HrComponentId = dataGroup.Key.HrComponentModelParentId!.Value;
                    command.CommandType = dataGroup.Key.CommandType;
                    command.Values = dataGroup
                        .Select(x => new HrComponentValueDto
                        {
                            Id = x.HrComponentModelId,
                            Value = x.Value,
                            OperationType = x.OperationType,
                        })
                        .ToList();


                    await mediator.Send(command, cancellationToken);
                }


                // The hub update runs only when some values were published. It sends the owner
                // from the cache together with the company's info structure.
                var owner = userCache.Find(notification.UserApplication.OwnerId);
                await hub.UserUpdate(owner!, currentUserService.CompanyId.ToString()!, await companyRepository.LoadInfoStructureAndContacModule(currentUserService.CompanyId.ToString()!));

            }
        }
    }

    #endregion

}
