/*
 * Creates one user application (a request) from a submitted resource and returns its new id. It
 * loads the application definition and builds a UserApplication with period, dates, times, print
 * terms, deputy, coordinates and an optional delegation with its work times. The request is
 * validated through the repository, then added and committed. After that first commit the entity
 * is reloaded, and the settlement, work-time, delegation, user-application and overtime caches are
 * refreshed before overtime data is pushed to SignalR clients. A request that is already accepted
 * at that point also loses its removable attachments, gets its deputy and user location set, has
 * its balance updated and its overtime imported. Each parsable advance payment is then sent as a
 * separate command.
 */
using Application;
using Application.Abstractions;
using Application.Controllers;
using Application.Controllers.Resources;
using Application.CaApplication.UserApplicationDelegationAdvancePayments.Commands.CreateUserApplicationDelegationAdvancePayment;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Repositories.Delegation;
using Application.Core.Repositories.Settlement;
using Application.Core.Solid.Cache;
using Application.CaApplication.UserApplications.Commands.UserApplicationUpdateBalance;
using Application.DomainExtensions;
using Domain;
using Domain.Abstractions;
using Domain.Audits;
using Domain.Enums;
using Domain.Factory;
using Domain.Foundations;
using Domain.Helpers;
using Domain.Models;
using Domain.Models.OverTimes;
using Domain.Options;
using Domain.UserApplications;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Net.Mime;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;

namespace Presentation.Controllers
{
    public partial class UserApplicationController : CoreController
    {
        /// <summary>
        /// Dodanie wniosku 
        /// </summary>
        [HttpPost("Create")]
        public async Task<int> Create(CreateUserApplicationResource model)
        {
            // Read-only load of the definition together with its prints for the terms, the
            // category's calendar type days and the limitations with their period types;
            // FirstOrDefaultAsync yields null for an unknown id.
            var application = await _context.Applications
                .Include(q => q.ApplicationPrints)
                .Include(q => q.Category)
                    .ThenInclude(q => q.CalendarType)
                    .ThenInclude(q => q.CalendarTypeDays)
                .Include(q => q.Category)
                .Include(q => q.ApplicationLimitations)
                .ThenInclude(q => q.PeriodType)
                .AsNoTracking()
                .FirstOrDefaultAsync(q => q.Id == model.ApplicationId);


            // The company comes from the application's category, not from the caller, and this id
            // is reused for the period, validation, settlements, overtime config and user
            // location.
            int companyId = application.Category.CompanyId;


            // The owner is read from the user cache; its Id and names are used for the deputy
            // check and the display name below.
            var user = _cache.Find(model.OwnerId);
            var userApplication = UserApplication.Create(model.OwnerId, application.Id, companyId);

            #region Inicializacja podstawowych wartości

            userApplication.DecreaseTimeBalance = application.DecreaseTimeBalance;
            userApplication.DecreaseTimeBalanceLimit = application.DecreaseTimeBalanceLimit;

            #region UserApplicationPeriodId
            // The period is looked up, or created, for the owner, application and date range
            // before any dates are set on the entity.
            var periodId = await _calendarRepository.GetOrCreateUserApplicationsPeriod(model.OwnerId, application.Id, model.StartDate, model.EndDate, companyId);
            userApplication.PeriodId = periodId;
            #endregion

            #region Dates & Time
            // Dates and times must be set before validation, because EnsureCanCreateApplication
            // reads StartDate, EndDate, GetStartTime and GetEndTime from the entity rather than
            // from the model.
            userApplication.SetStartDate(model.StartDate);
            userApplication.SetEndDate(model.EndDate);
            userApplication.SetTime(model.TimeStart, model.TimeEnd);
            #endregion

            #region Print
            if (application.UsePrint)
            {
                // When printing is used the terms contents are copied from the prints; the user's
                // acceptance flag is taken from the model only for the Accepted print type and
                // otherwise keeps its default.
                userApplication.TermsAcceptedContents = ApplicationPrintTerm.CreateFromApplicationPrints(application.ApplicationPrints);
                if (application.PrintType == ApplicationPrintType.Accepted)
                {
                    userApplication.TermsAccepted = model.TermsAccepted;
                }
            }    
            #endregion

            #region Deputy
            // A deputy equal to the owner is ignored, so DeputyId stays unset; for example owner
            // "u1" picking deputy "u1" leaves the request without a deputy.
            if (model.DeputyId != user.Id)
            {
                userApplication.DeputyId = model.DeputyId;
            }
            #endregion

            #region Walidacja poprawności wniosku
            // Its result is not read, so a rejection can only surface as an exception; it runs
            // before the delegation, work times or the request are added to the context.
            await _userApplicationRepository.EnsureCanCreateApplication(
                   applicationId: application.Id,
                   ownerId: model.OwnerId,
                   deputyId: userApplication.DeputyId,
                   companyId,
                   userApplication.StartDate,
                   userApplication.EndDate,
                   userApplication.GetStartTime(),
                   userApplication.GetEndTime());
            #endregion

            #endregion

            #region Delegacja
            // Coordinates are set only when the text parses, so an empty or unparsable value
            // leaves the default in place.
            if (model.Latitude.TryGetDouble(out var latitude))
            {
                userApplication.Latitude = latitude;
            }

            if (model.Longitude.TryGetDouble(out var longitude))
            {
                userApplication.Longitude = longitude;
            }

            userApplication.RemoteWorkAddress = model.RemoteWorkAddress;
            userApplication.DelegationDestination = model.DelegationDestination;
            userApplication.DelegationGoal = model.DelegationGoal;
            userApplication.DelegationReason = model.DelegationReason;
            userApplication.DelegationTypeOfTransport = model.DelegationTypeOfTransport;

            // times stays null when no delegation is built, and the later work-time steps test for
            // that null.
            DelegationUpdateWorkTimesResult times = null;
            var allowClosingDelegation = false;
            // A delegation is created only when the definition allows delegations and the model
            // carries at least one delegation entry.
            if (application.UseDelegations && model.Delegations.Count > 0)
            {
                // When parsing fails totalCost stays 0, so the delegation is calculated with a
                // zero total cost.
                model.DelegationTotalCost.TryGetDouble(out var totalCost);
                // A caller holding either settlement-delegation edit permission keeps
                // allowClosingDelegation false; any other caller has the delegation advanced to
                // its next status after the commit.
                var settlementsDelegationsPermission = CanSettlementsDelegationEditCompleted() || CanSettlementsDelegationEdit();
                // The kilometre rates in force on the start date; when none are found, the fixed
                // decimal fallbacks below are used for each vehicle category.
                var kmAmount = application.GetDelegationKmAmount(userApplication.StartDate);

                // The calculation date is today's date, formatted as yyyy-MM-dd.
                var delegationOptions = new DelegationOptions(
                    calculateDate: DateTime.Today.ToString("yyyy-MM-dd"),
                    totalCost: (decimal)totalCost,
                    dietAmount: application.GetDelegationDiet(userApplication.StartDate),
                    kmCarBiggerThan900Amount: kmAmount?.DelegationKmCarBiggerAmount ?? 1.15M,
                    kmCarToTo900Amount: kmAmount?.DelegationKmCarSmallerAmount ?? 0.89M,
                    kmMopedAmount: kmAmount?.DelegationKmMopedAmount ?? 0.42M,
                    kmMotocycaleAmount: kmAmount?.DelegationKmMotorcycleAmount ?? 0.69M,
                    delegationBankAccount: model.DelegationBankAccount,
                    exchangeRateCalculateMethod: application.DelegationExchangeRateCalculateMethod,
                    dietCurrencySource: application.DelegationDietCurrencySource,
                    otherCostCurrencySource: application.OtherCostCurrencySource,
                    isHideAccounting: application.HideAccounting,
                    formatNumber: application.DelegationFormatNumber);

                // The acting user (UserId) and the request owner are passed separately, so a
                // delegation created on someone else's behalf records both.
                var delegation = await _delegationRepository.Create(delegationOptions, model.Delegations,
                    applicationId: application.Id, userId: UserId, companyId: GuidCompanyId, userApplicationOwnerId: userApplication.OwnerId, userApplicationId: userApplication.Id);
                // Work times are recalculated for the owner; the result's Added and Updated lists
                // drive the insert and the work-time cache refresh further down.
                times = await _delegationRepository.UpdateWorkTimes(delegation, userApplication.OwnerId, UserId, GuidCompanyId);
                // Both navigation directions are set so that the delegation is stored together
                // with the request.
                userApplication.Delegation = delegation;
                delegation.UserApplication = userApplication;
                if (!settlementsDelegationsPermission)
                {
                    allowClosingDelegation = true;
                }
            }
            #endregion

            #region Czas pracy
            _userApplicationRepository.SetGroup(userApplication);
            // Planned work days are computed from the owner, the date range, the application and
            // the model's time range.
            var plannedWorkDays = await _CalculateBalance(model.OwnerId, model.StartDate, model.EndDate, application.Id, model.TimeStart, model.TimeEnd);


            userApplication.PlannedWorkDays = plannedWorkDays;
            #endregion

            #region базовые проперти
            userApplication.Substantiation = model.Substantiation;

            // The display name is the last name, a space, then the first name; it is overwritten
            // below when someone else creates the request.
            userApplication.DisplayName = $"{user.LastName} {user.FirstName}";
            #endregion

            // With deputy acceptance ignored and a deputy set, the deputy step is recorded as
            // accepted by the current caller, and the status moves straight to supervisor
            // acceptance.
            if (application.IgnoreDeputyAcceptance && !string.IsNullOrWhiteSpace(userApplication.DeputyId))
            {
                userApplication.DeputyAccepted = true;
                userApplication.Acceptances.Add(new()
                {
                    DateTime = DateTime.Now,
                    UserId = UserId,
                    Status = ApplicationStatus.AkceptacjaZastepcy,
                    Note = string.Empty
                });
                userApplication.Status = ApplicationStatus.AkceptacjaPrzelozonego;
            }

            // When the creator differs from the owner, the creator's name is shown, and the deputy
            // step is auto-accepted unless it is required; the DeputyAccepted check keeps the
            // block above from adding a second acceptance entry.
            if (!string.IsNullOrWhiteSpace(model.CreatedBy) && user.Id != model.CreatedBy)
            {
                var createdByUser = _cache.Find(model.CreatedBy);
                userApplication.DisplayName = $"{createdByUser.LastName} {createdByUser.FirstName}";

                if (!string.IsNullOrWhiteSpace(userApplication.DeputyId) && !application.DeputyAcceptanceRequired && !userApplication.DeputyAccepted)
                {
                    userApplication.DeputyAccepted = true;
                    userApplication.Acceptances.Add(new()
                    {
                        DateTime = DateTime.Now,
                        UserId = UserId,
                        Status = ApplicationStatus.AkceptacjaZastepcy,
                        Note = string.Empty
                    });
                    userApplication.Status = ApplicationStatus.AkceptacjaPrzelozonego;
                }
            }
            // The acceptance step and mails are initialised only after the status has been
            // decided; SetSettlements below reads AcceptanceRoleId and AcceptanceUserId, so it
            // comes after this step.
            _userApplicationRepository.InitAcceptanceStep(userApplication, application, UserId);
            _userApplicationRepository.InitMails(userApplication, application);

            await userApplication.UploadFiles(model.Files, application, updateAttachment: false);
            userApplication.SetSettlements(model.Settlements, userApplication.AcceptanceRoleId, userApplication.AcceptanceUserId, companyId);
            // New work times join the same unit of work, so they are committed together with the
            // request.
            if (times != null && times.Added.Count > 0)
            {
                await _context.WorkTimes.AddRangeAsync(times.Added);
            }

            await _userApplicationRepository.SetAcceptanceStepProperty(userApplication);
            await _userApplicationRepository.SetWorkDays(userApplication);
            await _context.UserApplications.AddAsync(userApplication);
            // The accepted event is attached before the commit, only when the status is already
            // Zaakceptowany at this point.
            if (userApplication.Status == ApplicationStatus.Zaakceptowany)
            {
                userApplication.AddDomainEvent(new UserApplicationAcceptedEvent(userApplication));
            }
            // First commit; every step below uses the Id generated here.
            await _repository.Commit();

            // Dodawanie oraz pobieranie wszystkich rozliczeń delegacji powiązanych z wnioskiem
            if (model.Settlements.Count > 0)
            {
                // Settlements for this request are loaded into the cache by the newly stored
                // application id.
                await _settlementCache.LoadByCondition(settlement => settlement.ApplicationId == userApplication.Id);
            }

            // Uaktualnienie i pobranie wszystkich work time powiązanych z placówkami delegacji
            if (times != null && (times.Added.Count > 0 || times.Updated.Count > 0))
            {
                // The ids of added and updated work times are merged; for example added {5, 6} and
                // updated {2} reload work times 2, 5 and 6 into the cache.
                var addedKeys = times.Added.Select(c => c.Id).ToList();
                addedKeys.AddRange(times.Updated.Select(c => c.Id).ToList());
                await _workTimeCache.LoadByCondition(workTime => addedKeys.Contains(workTime.Id));
            }

            // The request is reloaded through the repository, so the steps below work on the
            // stored state, including DelegationId.
            var ct = await _repository.UserApplication.Find(userApplication.Id, true);
            userApplication = ct;

            // Jeżeli wniosek stał się delegacją to trzeba uaktualnić cache
            if (userApplication.DelegationId is not null)
            {
                // Only for callers without settlement permissions is the delegation moved to its
                // next status, which is saved separately.
                if (allowClosingDelegation)
                {
                    // po poprawnym zatwierdzeniu przypisuje następny status delegacji jako rozliczony
                    await this._delegationRepository.SetNextStatus(userApplication.DelegationId.Value, UserId, GuidCompanyId);
                    await _context.SaveChangesAsync();
                }

                // The delegation cache is refreshed whether or not the status was advanced.
                await _delegationCacheService.LoadDelegationById(_context, userApplication.DelegationId.Value);
            }

            if (userApplication.Status == ApplicationStatus.Zaakceptowany)
            {
                // jezeli od razu wniosek zostaje zakończony (użytkownik nie musi akceptować), to trzeba zdjąć wszystkie oznaczone 
                // dokumenty jako "do usunięcia"
                var removableAttachments = userApplication.Attachments.Where(c => c.Attachment.DefinitionId.HasValue && c.Attachment.Definition.Removable);
                _context.RemoveRange(removableAttachments);

                // utworzenie / przeniesienie delegacji
                await _repository.UserApplication.SetDeputy(userApplication, application);
                await _repository.Commit();

                ct = await _repository.UserApplication.Find(userApplication.Id, true);
                userApplication = ct;

                // dodanie lokalizacji do Calendar.js
                await this._repository.UserApplication.CreateUserLocation(userApplication, companyId);
            }

            // The request and overtime caches are refreshed after all commits, so they hold the
            // final state.
            await _userApplicationCache.LoadByCondition(a => a.Id == userApplication.Id);
            await _overtimeCacheService.LoadByUserApplicationId(_context, userApplication.Id);

            // Update OvertimeCalculation in SignalR clients
            var companyOvertimeConfig = await _overtimeManager.TryGetOvertimeConfig(companyId);
            await UpdateOvertimeSignalR(companyId, userApplication, companyOvertimeConfig);

            if (userApplication.Status == ApplicationStatus.Zaakceptowany)
            {
                // Balance updates, refreshing the deputy and acceptor in the user cache, and the
                // overtime import happen only for a request that is already accepted.
                await this.Mediator.Send(new UserApplicationUpdateBalanceCommand(userApplication.Id));
                if (!String.IsNullOrWhiteSpace(userApplication.DeputyId))
                {
                    var deputy = await _applicationUserRepository.FindByIdAsync(userApplication.DeputyId, true);
                    _cache.UpdateOrCreateUser(deputy);
                }
                if (!string.IsNullOrWhiteSpace(userApplication.AcceptanceUserId))
                {
                    var acceptanceUser = await _applicationUserRepository.FindByIdAsync(userApplication.AcceptanceUserId, true);
                    _cache.UpdateOrCreateUser(acceptanceUser);
                }

                await this.ImportOvertime(userApplication, companyId);
            }

            // Each advance payment whose amount fails to parse is logged and skipped; CurrencyMid
            // is sent only when there is no CurrencyRateId and the mid parses, so a payment with
            // CurrencyRateId 7 is always sent with a null CurrencyMid.
            foreach (DelegationAdvancePaymentResource delegationAdvancePaymentModel in model.DelegationAdvancePayments)
            {
                if (delegationAdvancePaymentModel.DelegationAdvancePayment.TryGetDouble(out double delegationAdvancePayment))
                {
                    bool validCurrencyMid = delegationAdvancePaymentModel.CurrencyMid.TryGetDouble(out double currencyMid);

                    await this.Mediator.Send(new CreateUserApplicationDelegationAdvancePaymentCommand
                    {
                        Date = delegationAdvancePaymentModel.Date,
                        DelegationAdvancePayment = (decimal)delegationAdvancePayment,
                        UserApplicationId = userApplication.Id,
                        CountryId = delegationAdvancePaymentModel.CountryId,
                        CurrencyRateId = delegationAdvancePaymentModel.CurrencyRateId,
                        CurrencyMid = delegationAdvancePaymentModel.CurrencyRateId == null && validCurrencyMid ? (decimal)currencyMid : null,
                    });
                } else
                {
                    this._logger.LogError("Can't parse delegation advance payment: " + delegationAdvancePaymentModel.DelegationAdvancePayment);
                }
            }

            // Returns the database id of the reloaded request.
            return userApplication.Id;
        }
    }
}
