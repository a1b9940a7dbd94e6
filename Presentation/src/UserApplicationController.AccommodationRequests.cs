/*
 * These endpoints serve accommodation requests, the change requests for their terms, and the
 * detail view of a single user application. Most actions send one MediatR request built from route
 * or body data plus the caller's UserId and GuidCompanyId, then turn the handler's reply into an
 * HTTP response. Two reply shapes are in use: a step result whose null HttpResult means success
 * and whose Value becomes the body, and a plain IActionResult that is passed through unless it is
 * an OK result. The Get action works differently. It reads repositories, caches and the database
 * directly to check access, work out accept, reject and cancel rights, and build an
 * ApplicationDetails model, including any saved delegation. Two helpers at the end support it:
 * AcceptApplicationAccess and GetDeputyGroupNames.
 */
using Application.Applications;
using Application.BaseModels;
using Application.CaApplication.ApplicationCountries.Queries.GetApplicationCountries;
using Application.BaseModels.Resources;
using Application.Controllers.Resources;
using Application.CaApplication.ApplicationHideAccountingRoles.Queries.GetApplicationHideAccountingRoles;
using Application.CaApplication.ApplicationHrItems.Queries.GetApplicationHrItems;
using Application.CaApplication.ApplicationRoles.Queries.FindRole;
using Application.CaApplication.Applications.Queries.GetApplicationPrint;
using Application.CaApplication.Countries.Queries.GetCountryById;
using Application.CaApplication.Resources.DTO;
using Application.CaApplication.Loan.Dto;
using Application.CaApplication.UserApplicationDelegationAdvancePayments.Commands.CreateUserApplicationDelegationAdvancePayment;
using Application.CaApplication.UserApplicationHrValues.Queries.GetUserApplicationHrValues;
using Application.Core;
using Application.Core.Helpers;
using Application.Core.Models.Dto;
using Application.Core.Repositories;
using Application.Core.Repositories.Overtimes;
using Application.Helpers;
using Application.Mapping.New;
using Application.Validators;
using Domain.ApplicationForecasts;
using Domain.CompanyCalendars;
using Domain.Enums;
using Application.Controllers.ViewModels;
using Application.Core.Repositories.Delegation;
using DevExtreme.AspNet.Data.ResponseModel;
using Domain.UserApplications;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Application.CaApplication;
using Application.DomainExtensions;
using Domain;
using Application.Core.Models.Enums;
using Domain.Abstractions;
using Domain.Enums.Common;
using Domain.Extensions;
using Microsoft.AspNetCore.Http.Extensions;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
using Microsoft.AspNetCore.Identity;
using Domain.Helpers;
using Hangfire;
using System.Text.Json;
using Microsoft.AspNetCore.SignalR;
using Microsoft.AspNetCore.Http;
using Google.Apis.Auth;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using System.Security.Claims;
using Application.CaApplication.UserApplicationHrValueAttachments.Queries.GetUserApplicationHrValueAttachments;
using Domain.Common;
using Domain.ToRemove;
using Domain.Settlements;
using Domain.ApplicationForecastTemplates;
using ePracownik_crypto;
using Domain.Proposals;
using Domain.WorkSchedule;
using Application.CaApplication.UserApplicationDelegationAdvancePayments.Queries.GetUserApplicationDelegationAdvancePayments;
using Domain.ApplicationCare.Enums;
using Domain.Sickness;
using Domain.Solrinia;
using Domain.Engineering.Enums;
using Domain.Engineering;
using Domain.AccommodationRequest;
using Domain.AccommodationRequest.Enums;
using Domain.Accounting.Enums;
using Domain.Accounting.Resources;

namespace Presentation.Controllers
{
    public partial class UserApplicationController : CoreController
    {
        #region METRYCZKI

        /// <summary>
        /// Creates a change request for the terms of an accommodation request, on behalf of the
        /// calling user. Unlike the neighbouring endpoints, this action carries no
        /// AdministrationTools policy attribute of its own. On success the body is the handler's
        /// Value.
        /// </summary>
        [HttpPost("TerminChangeRequest")]
        public async Task<IActionResult> AccommodationTerminChangeRequest(AccommodationTerminChangeRequestResource resource)
        {
            // The handler returns a step result rather than an IActionResult. Its HttpResult
            // carries any failure response, and its Value carries the payload.
            var stepResult = await Mediator.Send(new CreateAccommodationTerminChangeRequestCommand(resource, UserId));
            // A null HttpResult is replaced by a bare OkResult so the check below treats it as
            // success. For example, a handler reply of HttpResult = null with Value = 7 becomes
            // Ok(7). A reply of HttpResult = NotFound is returned unchanged, and its Value is
            // discarded.
            var result = stepResult.HttpResult?? Ok();
            return result is not OkResult 
                ? result 
                : Ok(stepResult.Value);
        }

        /// <summary>
        /// Grid listing for administrators. The DevExtreme load options from the request (paging,
        /// sorting, filtering) are passed to the handler together with the caller's id.
        /// </summary>
        [HttpGet("AccommodationTerminChangeRequest")]
        [Authorize(Policy = "AdministrationTools")]
        public async Task<IActionResult> GetAccommodationTerminChangeRequests()
        {
            var resource = await Mediator.Send(new GetAccommodationTerminChangeRequestForGridQuery(DataSourceLoadOptions, UserId));
            // Only an OkObjectResult is unwrapped and re-wrapped with the same Value. Any other
            // result is returned exactly as the handler built it, and that includes a body-less
            // OkResult.
            return resource is not OkObjectResult okResult ? resource : Ok(okResult.Value);
        }

        /// <summary>
        /// Loads one change request for the edit form. Same step-result convention as the create
        /// action: a null or OK HttpResult yields Ok(Value).
        /// </summary>
        [HttpGet("AccommodationTerminChangeRequest/{id:int}")]
        [Authorize(Policy = "AdministrationTools")]
        public async Task<IActionResult> GetAccommodationTerminChangeRequest(int id)
        {
            var stepResult = await Mediator.Send(new GetAccommodationTerminChangeRequestForEditQuery(id, UserId));
            var result = stepResult.HttpResult?? Ok();
            return result is not OkResult 
                ? result 
                : Ok(stepResult.Value);
        }

        /// <summary>
        /// Updates a change request. The body must describe the same record as the route.
        /// </summary>
        [HttpPost("AccommodationTerminChangeRequest/{id:int}")]
        [Authorize(Policy = "AdministrationTools")]
        public async Task<IActionResult> EditAccommodationTerminChangeRequest(int id, AccommodationTerminChangeRequestResource resource)
        {
            // A mismatch between the route id and the body id is rejected with 400 before any
            // handler runs. For example, a POST to .../AccommodationTerminChangeRequest/5 with
            // resource.Id = 6 never reaches the command.
            if (id != resource.Id)
                return BadRequest();
            // On success the step result's Value is not returned; the client gets an empty 200.
            var stepResult = await Mediator.Send(new EditAccommodationTerminChangeRequestCommand(resource, UserId));
            var result = stepResult.HttpResult?? Ok();
            return result is not OkResult 
                ? result 
                : Ok();
        }

        /// <summary>
        /// Deletes a change request. Here the handler replies with an IActionResult directly, not a
        /// step result.
        /// </summary>
        [HttpDelete("AccommodationTerminChangeRequest/{id:int}")]
        [Authorize(Policy = "AdministrationTools")]
        public async Task<IActionResult> DeleteAccommodationTerminChangeRequest(int id)
        {
            // An OkObjectResult is not an OkResult, so a success reply that carries a body passes
            // through as it is. Only a bare OkResult is replaced with a fresh Ok().
            var result = await Mediator.Send(new DeleteAccommodationTerminChangeRequestCommand(id, UserId));
            return result is not OkResult 
                ? result 
                : Ok();
        }

        /// <summary>
        /// Sends a notification about an accommodation request for the application definition given
        /// in the route. The notification itself is built from the body resource.
        /// </summary>
        [Authorize(Policy = "AdministrationTools")]
        [HttpPost("{id:int}/ApplicationAccommodationRequestNotification")]
        public async Task<IActionResult> SendApplicationAccommodationRequestNotification(int id, AccommodationRequestResource resource)
        {
            // Access is checked against the route id, the caller and the current company before
            // anything is sent. A caller without access to that definition gets Forbid, and no
            // command is issued.
            var hasAccess = await Mediator.Send(new HasAccessToApplicationDefinitionQuery(id, UserId, GuidCompanyId));
            if (!hasAccess)
                return Forbid();

            // The command receives the web host value from GetWebHost, together with the company
            // id. The route id is not passed to the command; only the resource is.
            var result = await Mediator.Send(new SendApplicationAccommodationRequestNotificationCommand(resource, this.GetWebHost(), GuidCompanyId));
            return result is not OkResult 
                ? result 
                : Ok(result);
        }

        /// <summary>
        /// Administrator grid of accommodation requests. It uses the same OkObjectResult unwrapping
        /// rule as the other grid actions.
        /// </summary>
        [Authorize(Policy = "AdministrationTools")]
        [HttpGet("ApplicationsAccommodationRequest")]
        public async Task<IActionResult> GetApplicationsAccommodationRequest()
        {
            var result = await Mediator.Send(new GetApplicationsAccommodationRequestForGridQuery(DataSourceLoadOptions, UserId));
            return result is not OkObjectResult okResult 
                ? result 
                : Ok(okResult.Value);
        }

        /// <summary>
        /// Loads one accommodation request for the administrator edit form. Only the id goes to the
        /// query, with no user or company id.
        /// </summary>
        [Authorize(Policy = "AdministrationTools")]
        [HttpGet("ApplicationsAccommodationRequest/{id:int}")]
        public async Task<IActionResult> GetApplicationsAccommodationRequestById(int id)
        {
            var result = await Mediator.Send(new GetApplicationsAccommodationRequestForEditQuery(id));
            return result is not OkObjectResult okResult 
                ? result 
                : Ok(okResult.Value);
        }

        /// <summary>
        /// Administrator update. The body type differs from the one the requesting user submits.
        /// </summary>
        [Authorize(Policy = "AdministrationTools")]
        [HttpPost("ApplicationsAccommodationRequest/{id:int}")]
        public async Task<IActionResult> UpdateApplicationsAccommodationRequest(int id, AccommodationRequestAdminResource resource)
        {
            // The route id and the body id must match, otherwise 400 is returned before the
            // command is sent.
            if (id != resource.Id)
                return BadRequest();

            var result = await Mediator.Send(new EditApplicationsAccommodationRequestCommand(resource));
            return result is not OkResult 
                ? result : Ok();
        }


        /// <summary>
        /// Administrator delete. This one uses the step-result convention, so a successful reply
        /// carries the handler's Value as its body.
        /// </summary>
        [Authorize(Policy = "AdministrationTools")]
        [HttpDelete("ApplicationsAccommodationRequest/{id:int}")]
        public async Task<IActionResult> DeleteApplicationsAccommodationRequest(int id)
        {
            var stepResult = await Mediator.Send(new DeleteApplicationsAccommodationRequestCommand(id));
            var result = stepResult.HttpResult?? Ok();
            return result is not OkResult 
                ? result 
                : Ok(stepResult.Value);
        }

        /// <summary>
        /// Creates an accommodation request for the calling user in the company taken from
        /// GuidCompanyId.
        /// </summary>
        [HttpPost("AccommodationRequest")]
        public async Task<IActionResult> CreateAccommodationRequest(AccommodationRequestResource resource)
        {
            var result = await Mediator.Send(new CreateAccommodationRequestCommand(UserId, GuidCompanyId, resource));
            return result is not OkResult 
                ? result 
                : Ok();
        }

        /// <summary>
        /// Grid listing of accommodation requests. It is scoped by company and caller, and has no
        /// policy attribute on the action.
        /// </summary>
        [HttpGet("AccommodationRequest")]
        public async Task<IActionResult> GetAccommodationRequests()
        {
            var result = await Mediator.Send(new GetAccommodationRequestForGridQuery(DataSourceLoadOptions, GuidCompanyId, UserId));
            return result is not OkObjectResult okResult 
                ? result 
                : Ok(okResult.Value);
        }

        /// <summary>
        /// Issues a pick-up request with no body. The command gets only the caller, the company and
        /// the web host value, so everything else is decided by the handler.
        /// </summary>
        [Authorize(Policy = "AdministrationTools")]
        [HttpPost("AccommodationRequest/RequestForPickUp")]
        public async Task<IActionResult> RequestForPickUp()
        {
            var result = await Mediator.Send(
                new RequestForPickUpCommand(UserId, GuidCompanyId, this.GetWebHost())
            );
            return result is not OkResult 
                ? result 
                : Ok();
        }

        /// <summary>
        /// Loads one accommodation request for editing. The handler receives the caller and company
        /// so it can decide what the caller may see, and it replies with a step result.
        /// </summary>
        [HttpGet("AccommodationRequest/{id:int}")]
        public async Task<IActionResult> GetAccommodationRequestById(int id)
        {
            var stepResult = await Mediator.Send(new GetAccommodationRequestByIdForEditQuery(id, UserId, GuidCompanyId));
            var result = stepResult.HttpResult?? Ok();
            return result is not OkResult 
                ? result 
                : Ok(stepResult.Value);
        }

        /// <summary>
        /// Updates an accommodation request. The route's id segment is not bound to a parameter
        /// here; the command works from the resource together with the caller's user and company
        /// ids.
        /// </summary>
        [HttpPost("AccommodationRequest/{id:int}")]
        public async Task<IActionResult> UpdateAccommodationRequest(AccommodationRequestResource resource)
        {
            var result = await Mediator.Send(new EditAccommodationRequestCommand(UserId, GuidCompanyId, resource));
            return result is not OkResult 
                ? result 
                : Ok();
        }

        /// <summary>
        /// Cancels the accommodation request named in the route, on behalf of the calling user.
        /// </summary>
        [HttpPost("AccommodationRequest/{id:int}/Cancel")]
        public async Task<IActionResult> CancelAccommodationRequest(int id)
        {
            var result = await Mediator.Send(new CancelAccommodationRequestCommand(id, UserId));
            return result is not OkResult 
                ? result 
                : Ok();
        }

        /// <summary>
        /// Returns the change history of one accommodation request, scoped by company and caller.
        /// </summary>
        [HttpGet("AccommodationRequestHistories/{id:int}")]
        public async Task<IActionResult> GetHistories(int id)
        {
            var result = await Mediator.Send(new GetAccommodationRequestHistoryQuery(id, GuidCompanyId, UserId));
            return result is not OkObjectResult okResult 
                ? result 
                : Ok(okResult.Value);
        }

        /// <summary>
        /// Returns the planned-return history for the given id. Only the id goes to the query.
        /// </summary>
        [HttpGet("PlannedReturnHistories/{id:int}")]
        public async Task<IActionResult> GetPlannedReturnHistories(int id)
        {
            var result = await Mediator.Send(new GetPlannedReturnHistoryQuery(id));
            return result is not OkObjectResult okResult
                ? result
                : Ok(okResult.Value);
        }

        /// <summary>
        /// Uses POST although it only queries data, because the filter arrives as a body resource.
        /// The load options come from Grid.DataSourceLoadOptions rather than from the
        /// DataSourceLoadOptions property used by the other grid actions.
        /// </summary>
        [HttpPost("AutoPopulateResources")]
        public async Task<IActionResult> GetAutoPopulateResources(AutoPopulateAccommodationRequestResource resource)
        {
            var result = await Mediator.Send(new AutoPopulateAccommodationRequestQuery(Grid.DataSourceLoadOptions, UserId, GuidCompanyId, resource));
            return result is not OkObjectResult okResult ? result : Ok(okResult.Value);
        }

        #endregion

        #region USER APPLICATION

        /// <summary>
        /// Creates a user application. The body is optional: when it is missing, the parameterless
        /// command is sent; otherwise the command is built from the validation result.
        /// </summary>
        [HttpPost]
        public async Task<IActionResult> Create(ApplicationDataValidationResult? validationResult)
        {
            var stepResult = validationResult is null 
                ? await Mediator.Send(new CreateUserApplicationCommand()) 
                : await Mediator.Send(new CreateUserApplicationCommand(validationResult));
            // Unlike the other step-result actions, any non-null HttpResult is returned directly,
            // even an OkResult, and in that case Value is dropped. Only a null HttpResult produces
            // Ok(Value).
            return stepResult.HttpResult?? Ok(stepResult.Value);
        }

        /// <summary>
        /// Deletes a user application through POST on a /Delete sub-route. The handler's
        /// IActionResult is passed through unless it is a bare OkResult.
        /// </summary>
        [HttpPost("{id:int}/Delete")]
        public async Task<IActionResult> DeleteUserApplication(int id)
        {
            var result = await Mediator.Send(new DeleteUserApplicationCommand(id));

            return result is not OkResult 
                ? result 
                : Ok();
        }

        /// <summary>
        /// Builds the full detail model for one user application as seen by the caller. The steps
        /// run in order: resolve the application and its definition, check access, compute
        /// permissions, gather balances, history and attachments, and then, if the caller may see
        /// it, load and map the saved delegation.
        /// </summary>
        [HttpGet("{id:int}")]
        public async Task<IActionResult> Get(int id)
        {
            var application = await _repository.UserApplication.Find(id, true);
            // The definition comes from the application cache. First throws if the cache holds no
            // definition with the application's ApplicationId, so the cache must contain every
            // definition that applications point to.
            var definition = _applicationCache.GetCache().First(x => x.Id == application.ApplicationId);
            // The cancel roles and print templates are queried from the database and assigned onto
            // the definition object before anything reads them. The model's print list further
            // down is built from ApplicationPrints.
            definition.CancelApplicationRoles = await _context.CancelApplicationRoles.Where(x => x.ApplicationId == definition.Id).ToListAsync();
            definition.ApplicationPrints = await _context.ApplicationPrints.Where(x => x.ApplicationId == definition.Id).ToListAsync();
            
            // The caller must exist in the user cache. By this point the application and
            // definition lookups have already run.
            var user = _cache.FindUser(UserId);
            if (user is null)
            {
                return NotFound();
            }

            // The admin-view permission decides further down whether companyUserIds covers the
            // caller's own structure or every structure user in the company.
            var isAdmin = CanApplicationAdminView();
            var companyId = GuidCompanyId;
            var userStructure = _repository.User.BuildUserStructure(companyId, user, false, false, false, false);

            // The caller's role ids in the current company. They are reused for cancellation
            // rights, hiding accounting data and the attachment-upload checks.
            var userRoleIds = user.GetUserRoleIds(companyId).ToList();


            // Direct access comes from the repository. When it is denied, the two fallbacks below
            // can still grant it, and Forbid is returned only if both fail.
            var userAccess = _userApplicationRepository.UserApplicationAccess(UserId, GuidCompanyId, id);
            if (!userAccess)
            {
                // Delegation fallback. It requires the settlements-delegation permission and a
                // definition with UseDelegations. Holders of the delegation admin view pass
                // outright. Everyone else passes only if this application id is among those
                // delegated by the caller to users in the caller's structure or to the caller.
                // Example: a cached entry {DelegatorId = caller, UserId = subordinate,
                // UserApplicationId = 42} grants access to id 42.
                if (CanSettlementsDelegation() && definition.UseDelegations)
                {
                    var delegationAdmin = CanSettlementsDelegationAdminView();

                    var delegationStructureIds = userStructure.GetUserIds(true, true);
                    delegationStructureIds.Add(user.Id);
                    var applicationIds = _delegationCacheService.Delegations
                        .Where(c => user.Id == c.DelegatorId)
                        .Where(c => delegationStructureIds.Contains(c.UserId)).Select(c => c.UserApplicationId).ToList();
                    if (delegationAdmin || applicationIds.Contains(id))
                        userAccess = true;
                }

                // HR-data fallback. A caller with the HR-data permission passes when any of their
                // HR items belongs to this application's definition. The check is against the
                // definition, not against the particular application id.
                if (CanSettlementsHrData() && _userApplicationRepository.GetHrItems(UserId, GuidCompanyId, false, true).Any(x=> x.ApplicationId == definition.Id)) {
                    userAccess = true;
                }

                if (!userAccess)
                    return Forbid();

            }

            // wyliczenia listy podległych użytkownikow (bazuje na uprawnieniu)
            var companyUserIds = !isAdmin
                ? userStructure.GetUserIds(true, true)
                : _cache.GetStructureUsers(GuidCompanyId).Select(c => c.Id).ToList();

            // Users for whom the caller is a deputy are added to companyUserIds. The Contains
            // check keeps the list free of duplicates. This list is used later only by the
            // delegation accept and return checks.
            foreach (var deputyUserId in userStructure.UserIdsWhereIamDeputy)
            {
                if (!companyUserIds.Contains(deputyUserId))
                    companyUserIds.Add(deputyUserId);
            }

            // The manager looked up here is the caller's manager, not the owner's. A blank value
            // marks noUserManager, which later blocks ordinary acceptance.
            var userManager = _repository.UserApplication.GetUserManager(UserId, companyId);
            var noUserManager = string.IsNullOrWhiteSpace(userManager);
            // Every permission helper below receives applicationDefinition. The cached definition
            // keeps supplying the display fields and settings of the model.
            var applicationDefinition = GetAcceptationApplicationDefinition(application, definition);

            // For structure-based acceptance, noUserManager is recomputed. It becomes true exactly
            // when no next acceptance role can be found for the caller's structure roles.
            var acceptanceType = application.AcceptanceQueue.GetAcceptanceType();
            if (acceptanceType != null
                && acceptanceType.Type == ApplicationAcceptanceType.Structure)
            {
                var applicationRoles = userStructure.GetRoleIds();
                int? acceptanceRoleId = null;
                // Any exception from GetNextAcceptanceRoleId is swallowed. acceptanceRoleId then
                // stays null, which sets noUserManager to true and so makes acceptApplication
                // false. The acceptance level returned through the out parameter is not used.
                try
                {
                    acceptanceRoleId = _repository.UserApplication.GetNextAcceptanceRoleId(application, applicationDefinition, applicationRoles.ToList(), out int acceptanceLevel, false);
                }
                catch { }

                noUserManager = !acceptanceRoleId.HasValue;
            }
            
            // The three acceptance permissions are read once here and passed to the reject and
            // final-accept helpers. Only the first is passed to AcceptApplicationAccess.
            var acceptApplicationAccess = CanApplicationAccept();
            var applicationAcceptForceAdmin = CanApplicationAcceptForceAdmin();
            var applicationAcceptForce = CanApplicationAcceptForce();

            // A second structure list, separate from companyUserIds. The deputy ids are appended
            // without a duplicate check, and the list goes to all the acceptance helpers.
            List<string> userStructureIds = userStructure.GetUserIds(true, true);
            
            // udostępnieinie deputowanych użytkownikowi
            foreach (var add in userStructure.UserIdsWhereIamDeputy)
                userStructureIds.Add(add);

            // Acceptance needs both the helper's verdict and a resolved manager or acceptance
            // role. Example: the helper returns true but noUserManager is true, so
            // acceptApplication is false.
            var acceptApplication = AcceptApplicationAccess(
                application,
                applicationDefinition,
                UserId,
                acceptApplicationAccess,
                companyId,
                _cache,
                _repository,
                userStructureIds!) && !noUserManager;
            
            // The reject helper receives the same definition object in both definition slots,
            // along with the caller's manager id.
            var rejectApplication = Application.Applications.UserApplicationAcceptanceAccessHelper.Reject(
                application,
                applicationDefinition,
                applicationDefinition,
                UserId,
                acceptApplicationAccess,
                applicationAcceptForceAdmin,
                applicationAcceptForce,
                GuidCompanyId,
                _cache,
                _repository,
                userStructureIds!,
                userManager!);

            // Final acceptance is computed with the same inputs as reject, but by a separate
            // helper.
            var finalAcceptApplication = Application.Applications.UserApplicationAcceptanceAccessHelper.FinalAcceptApplicationAccess(
                application,
                applicationDefinition,
                applicationDefinition,
                UserId,
                acceptApplicationAccess,
                applicationAcceptForceAdmin,
                applicationAcceptForce,
                companyId,
                _cache,
                _repository,
                userStructureIds!,
                userManager!
            );

            // Accepting instead of a deputy is offered only when ordinary acceptance is not, so
            // this flag and acceptApplication are never both true.
            var acceptApplicationInsteadOfDeputy =
                Application.Applications.UserApplicationAcceptanceAccessHelper.AcceptDeputyAccess(
                application,
                applicationDefinition,
                CanApplicationAcceptDeputyAdmin(),
                UserId) && !acceptApplication;

            // The query runs only when the application is linked to a delegation. It asks whether
            // that delegation is in one of the two advance-payment statuses, and the answer feeds
            // CancelAccess.
            var delegationIsInAdvancePayment = false;

            if (application.DelegationId != null)
            {
                var statuses = new List<DelegationStatus> { DelegationStatus.ExpenseAdvancePayment, DelegationStatus.ExpensedispositionWithAdvancePayment };
                delegationIsInAdvancePayment =
                    await _context.Delegations.AnyAsync(c => c.Id == application.DelegationId && statuses.Contains(c.Status));
            }

            // This is a user-name comparison against "admin", lower-cased so the case does not
            // matter, and it assumes UserName is set. It is separate from the user.IsAdmin() check
            // applied to cancellation further down.
            var isAdminUser = user.UserName!.ToLower() == "admin";
            // The cancel permission from CancelAccess can only be switched off afterwards, never
            // on. The overrides below clear it when the caller already has a pending cancellation
            // of this application or may reject it.
            var applicationAdminPermission = CancelAccess(
                application,
                applicationDefinition,
                UserId,
                CanApplicationCancelAccepted(),
                isAdminUser,
                CanApplicationCancelAcceptedAll(),
                delegationIsInAdvancePayment);
            // Looks in the user-application cache for an application owned by the caller that
            // targets this id for cancellation.
            var sendCancelUserApplicationAccess = _userApplicationCache.GetCache().Any(x => x.OwnerId == UserId && x.UserApplicationToCancelId == id);
            if (sendCancelUserApplicationAccess)
                applicationAdminPermission = false;

            if (rejectApplication)
                applicationAdminPermission = false;

            // The language code for the overtime tooltips built below.
            var usage = "pl";
            // Only the two benefit bank account element ids of this projection are read later,
            // when the owner's bank account HR value is fetched.
            var additionalParamsSettings = await _context.Companies.Select(c => new { c.Id, c.StanowiskoId, c.StanowiskoParentId, c.HrBenefitBankAccountNumberId, c.HrBenefitBankAccountNumberParentId }).FirstOrDefaultAsync(c => c.Id == companyId);
            
            // Balances and planned days are evaluated on the calendar date of the application's
            // start, with the time of day dropped.
            var balanceDate = application.StartDate.Date;

            // The owner's cached user record. The vacation balance, the HR values, the MPK number
            // and the createdBy check all read from it.
            var ownerUser = _repository.User.FindFromCache(application.OwnerId);

            // Besides the balance, GetElementValue returns the export date and the element's
            // balance date. The export date decides whether a next-year balance is shown.
            var vacationBalance =
                ownerUser.GetElementValue(companyId, balanceDate, definition.VacationBalanceId,
                    definition.VacationBalanceParentId, out var exportDate, out var elementBalanceDate);

            // When the definition reports the next-year balance as invalid for this date and
            // export date, the balance is sent as null rather than as a number.
            var balanceForTheNextYearInvalid = definition.BalanceForTheNextYearInvalid(balanceDate, exportDate);
            if (balanceForTheNextYearInvalid)
                vacationBalance = null;

            // Planned days are counted for the owner and this definition on the balance date, and
            // the repository also receives this application's id.
            var plannedDays = _repository.UserApplication.GetPlannedDays(companyId, balanceDate, application.OwnerId,
            application.ApplicationId, application.Id);

            if (balanceForTheNextYearInvalid)
                vacationBalance = null;

            // Deputy, owner and acceptance-user details are resolved in the current company. A
            // user that cannot be found leaves the corresponding model field null.
            var deputy = _repository.User.GetUserDetails(application.DeputyId, GuidCompanyId);

            // Group names come from the same deputy group ids that the model also exposes as
            // DeputyGroupIds.
            var deputyGroupNames = await this.GetDeputyGroupNames(
                application.DeputyGroups.Select(g => g.GroupId).ToList(), 
                companyId);

            var owner = _repository.User.GetUserDetails(application.OwnerId, GuidCompanyId);
            var acceptanceUser = _repository.User.GetUserDetails(application.AcceptanceUserId, GuidCompanyId);
            var historyUsers = new List<AcceptanceHistoryUser>();
                        
            // Acceptance history is listed newest first. A history entry whose user cannot be
            // resolved is shown under the product name from the ERP settings. Each entry with a
            // role costs one FindRoleQuery.
            foreach (var history in application.Acceptances.OrderByDescending(x => x.DateTime))
            {
                var historyUser = _repository.User.GetUserDetails(history.UserId, GuidCompanyId)?? new UserDetails { DisplayName = _erpSystemSettings.ProductName };
                var acceptanceRoleName = string.Empty;

                if (history.RoleId != null)
                {
                    var role = await Mediator.Send(new FindRoleQuery(history.RoleId.Value));
                    acceptanceRoleName = role.Name;
                }

                historyUsers.Add(new AcceptanceHistoryUser
                {
                    User = historyUser,
                    Status = history.Status,
                    Note = history.Note,
                    DateTime = history.DateTime.ToUnixTimestamp(),
                    AcceptanceRoleId = history.RoleId,
                    AcceptanceRoleName = acceptanceRoleName
                });
            }

            // A null DefinitionId compared with > 0 is false, so only attachments with a positive
            // definition id are listed. Description prefers the attachment's own text over the
            // definition's description.
            var attachments = application.Attachments
                .Where(c => c.Attachment.DefinitionId > 0)
                .Select(c => new AttachmentDetails
                {
                    Id = c.Id,
                    Name = c.Attachment.DefinitionId != null
                        ? c.Attachment.Definition.Name
                        : c.FileName,
                    Description = (c.Description ?? (c.Attachment.DefinitionId != null
                        ? c.Attachment.Definition.Description
                        : string.Empty)),
                    Size = c.Attachment.Size,
                    Type = c.Attachment.Type,
                    DefinitionId = c.Attachment.DefinitionId
                }).ToList();

            // CreatedBy is filled only when the display name stored on the application differs
            // from the owner's current display name; otherwise it is null.
            var createdBy = ownerUser.DisplayName != application.DisplayName ? application.DisplayName : null;

            var roleName = string.Empty;
            // The current acceptance role name stays empty when the application has no acceptance
            // role.
            if(application.AcceptanceRoleId is not null)
            {
                var role = await Mediator.Send(new FindRoleQuery(application.AcceptanceRoleId.Value));
                roleName = role.Name;
            }

            var start = application.GetStartTimeString();
            var end = application.GetEndTimeString();

            var overtimeTooltip = string.Empty;

            // For each overtime, the owner's summary for the month of the application's start and
            // the overtime's company is looked up, and the entry for the start date is found. Its
            // tooltip is appended. A missing entry appends nothing, because adding a null string
            // leaves the text unchanged.
            foreach (var overtime in application.Overtimes)
            {
                var over = overtime.Source;

                var summary = _overtimeManager.FindSummary(application.StartDate.Year, application.StartDate.Month, application.OwnerId, over.CompanyId);

                var details = summary.FindOvertime(application.StartDate);

                overtimeTooltip +=
                    details?.GetTooltip(usage, _erpSystemSettings, false, over.Id);
            }

            // A linked delegation in any of these four statuses suppresses the settlement dialog
            // when it is recomputed further down.
            var delegationStatuses = new List<DelegationStatus>();
            delegationStatuses.Add(DelegationStatus.Closed);
            delegationStatuses.Add(DelegationStatus.ExpensedispositionWithAdvancePayment);
            delegationStatuses.Add(DelegationStatus.ExpenseAdvancePayment);
            delegationStatuses.Add(DelegationStatus.ExpensesInvoice);
            // Days left to settle expenses: the end date plus the definition's allowance, minus
            // today. Example: an end date of the 10th with 14 days allowed, viewed on the 20th,
            // gives 4. The value goes negative once the deadline has passed, and the int cast in
            // the model drops any fraction.
            var timeToExpensesSettle = (application.EndDate.AddDays(definition.DelegationTimeToExpensesSettle) - DateTime.Today).TotalDays;
            // Advance payments are looked up by this application id here, and by the application's
            // id in the other argument slot at the second call below. The first list feeds
            // DelegationAdvancePayments, the second DelegationAdvancePaymentsAcceptance.
            var appAdvancePayments = await Mediator.Send(new GetUserApplicationDelegationAdvancePaymentsQuery(id, null));
            // True when any advance payment is not yet settled. For example, one Settled payment
            // and one with any other status gives true.
            var advancePaymentsTaken = appAdvancePayments.Any(x => x.Status != UserApplicationDelegationAdvancePaymentStatus.Settled);
            
            // First version of the settlement dialog flag, for accepted applications that require
            // settlement, have no delegation and have an unsettled advance payment. It is
            // recomputed when a saved delegation is loaded.
            bool delegationSettlementShowDialog = application.Status == ApplicationStatus.Zaakceptowany
                                                  && definition.RequireDelegationSettlement
                                                  && application.DelegationId is null
                                                  && advancePaymentsTaken;
            
            // The countries configured for this definition. They are listed after the fixed first
            // entry added further down.
            var availableDelegationCountries = await Mediator.Send(new GetApplicationCountriesQuery(definition.Id));

            var appDelegationAdvancePayment = await Mediator.Send(new GetUserApplicationDelegationAdvancePaymentsQuery(null, application.Id));

            // Print content with accepted terms is fetched only when the definition both uses
            // printing and allows printing after creation; otherwise the list stays empty.
            List<ApplicationPrintResource> termsAccepted = new();
            if(definition.UsePrint && definition.AllowToPrintAfterCreate)
                termsAccepted = await Mediator.Send(new GetApplicationPrintQuery(UserId!, companyId, definition.Id, application, true));

            // The owner's benefit bank account, read from the HR value elements configured on the
            // company. It is passed to the loan view mapper.
            var benefitBankAccount = ownerUser.TryGetHrValue(companyId, additionalParamsSettings.HrBenefitBankAccountNumberId, additionalParamsSettings.HrBenefitBankAccountNumberParentId);

            // StartDate uses StartTime when present, otherwise StartDate, always truncated to the
            // date. EndDate likewise prefers EndTime's date. AllowChangeDates needs the definition
            // setting, the application's own rule and the caller's permission. ResourceSnapshot is
            // JSON deserialized only when non-empty. The MPK number is read only when an element
            // id is configured. NoteAcceptance and NoteReject are true only for Required. WorkTime
            // is filled only once the work-time limit is reached.
            ApplicationDetails model = new()
            {
                Id = application.Id,
                UserApplicationToCancelId = application.UserApplicationToCancelId,
                VacationBalanceId = definition.VacationBalanceId,
                VacationBalanceParentId = definition.VacationBalanceParentId,
                ApplicationHeader = definition.ApplicationHeader,
                ApplicationFooter = definition.ApplicationFooter,
                AllowGroupApplicationIssuing = definition.AllowGroupApplicationIssuing,
                IsBonusApplication = definition.IsBonusApplication,
                TermsAccepted = application.TermsAccepted,
                PeriodicallyCreated = application.PeriodId != null,
                TermsAcceptedContent = termsAccepted,
                DelegationSettlementShowDialog = delegationSettlementShowDialog,
                DelegationSettlementMessage = definition.DelegationSettlementMessage,
                DelegationTimeToExpensesSettle = (int)timeToExpensesSettle,
                DelegationShowDetails = definition.DelegationShowDetails,
                SubstantiationInformationTooltip = overtimeTooltip,
                HideCountOfDaysWidget = definition.HideCountOfDaysWidget,
                AddToVacationBalance = definition.AddToVacationBalance,
                R2EventSubType = definition.R2EventSubType,
                R2InstanceType = application.R2InstanceType,
                DateType = definition.DateType,
                BonusData = null,
                AllowChangeDates = definition.AllowChangeDates && application.AllowChangeDates() && CanApplicationChangeDate(),
                AllowCreateConversation = definition.AllowCreateConversation,
                ConverationId = application.ConversationId,
                ShowMap = definition.ShowMap,
                AllowManualAddressInput = definition.AllowManualAddressInput,
                Coordinates = application.GetCoordinates(),
                RemoteWorkAddress = application.RemoteWorkAddress,
                DelegationDestination = application.DelegationDestination,
                DelegationGoal = application.DelegationGoal,
                DelegationReason = application.DelegationReason,
                DelegationTypeOfTransport = application.DelegationTypeOfTransport,
                DefinitionId = application.ApplicationId,
                Name = definition.Name,
                Status = application.Status,
                ErpError = application.ErpError,
                ErpStatus = application.ErpStatus,
                Owner = owner,
                CreatedBy = createdBy,
                ResourceOperations = application.ResourceOperations,
                ResourceBlockingMode = definition.ResourceBlockingMode,
                ResourceOperationType = definition.ResourceOperationType,
                ResourceBlocked = application.ResourceBlocked,
                ResourceSnapshot = !string.IsNullOrEmpty(application.ResourceSnapshot)
                    ? System.Text.Json.JsonSerializer.Deserialize<List<ResourceListItem>>(application.ResourceSnapshot)
                    : null,
                DelegationMpkNumber = definition.DelegationMpkNumberElementId == null ? null : ownerUser.TryGetHrValue(companyId, definition.DelegationMpkNumberElementId, definition.DelegationMpkNumberParentId),
                AcceptanceUser = acceptanceUser,
                Deputy = deputy,
                DeputyGroupIds = application.DeputyGroups.Select(g => g.GroupId).ToList(),
                DeputyGroupNames = deputyGroupNames,
                VacationBalance = vacationBalance,
                PlannedDays = plannedDays,
                HistoryUsers = historyUsers,
                Substantiation = application.Substantiation,
                ShowSubstantiation = definition.SubstantiationAccess != ApplicationFieldAccess.None,
                UseSettlements = definition.UseSettlements,
                CreatedDate = application.Created.ToUnixTimestamp(),
                StartDate = (application.StartTime ?? application.StartDate).Date.ToUnixTimestamp(),
                EndDate = (application.EndTime?.Date ?? application.EndDate).ToUnixTimestamp(),
                StartTime = start,
                EndTime = end,
                PlannedWorkDays = application.PlannedWorkDays,
                DeputyAccepted = IsDeputyAccepted(application, definition),
                CalculateLocalDelegationLumpLimitByDateDifference = definition.CalculateLocalDelegationLumpLimitByDateDifference,
                Attachments = attachments,
                AcceptanceRoleName = roleName,
                NoteAcceptance = definition.NoteAcceptance == NoteFieldOptions.Required,
                NoteReject = definition.NoteReject == NoteFieldOptions.Required,
                TimeDiff = application.GetWorkTime()?.ToShortTime(),
                WorkTime = (application.WorkTimeLimitReached()) ? application.GetWorkTime(false)?.ToShortTime() : null,
                BalanceInHours = definition.TimeRequired,
                UseDelegations = definition.UseDelegations,
                DelegationDictionaryId = definition.DelegationDictionaryId,
                DelegationProjectDictionaryId = definition.DelegationProjectDictionaryId,
                DelegationAdditionalDictionaryId = definition.DelegationAdditionalDictionaryId,
                DelegationAllowAddingOnlyWorkTime = definition.DelegationAllowAddingOnlyWorkTime,
                DelegationRoleThatLeadsSettlementId = definition.DelegationRoleThatLeadsSettlementId,
                DelegationAdditionalKey = definition.DelegationAdditionalKey,
                ApplicationPrints = definition.ApplicationPrints.Select(x => new ApplicationPrintResource(x.Id, x.Name, x.PrintHtml, x.AddAcceptanceInfo, x.RoleIds, x.GroupIds)).ToList(),
                PrintType = definition.PrintType,
                UsePrint = definition.UsePrint,
                RequireAllPrints = definition.RequireAllPrints,
                AllowToPrintAfterCreate = definition.AllowToPrintAfterCreate,
                PrintOnlyAccepted = definition.PrintOnlyAccepted,
                Benefit = LoanViewMapper.ToView(application.Loan, benefitBankAccount, definition.BenefitRoles),
                PrintOnlySingleAttachment = definition.PrintOnlySingleAttachment,
                DelegationGroupedElementIds = new DelegationGroupedElementIds
                {
                    DelegationBankAccountElementId = definition.BankAccountElementId,
                    DelegationBankAccountParentId = definition.BankAccountParentId,
                    DelegationBankNameElementId = definition.BankNameElementId,
                },
                Emails = application.Emails.Select(em => new UserApplicationEmails() {
                        Id = em.Id,
                        Type = em.Type,
                        CreatedDate = em.CreatedDate,
                        UserId = em.UserId,
                        WasSendDate = em.WasSendDate,
                        WasSendTo = em.WasSendTo
                }).ToList(),
                ShowWholeDelegationSection = _delegationRepository.CanSeeWholeDelegationSection(companyId, UserId, definition),
                DelegationAdvancePayments = appAdvancePayments.Select(x => new UserApplicationDelegationAdvancePaymentDto
                {
                    Date = x.Date,
                    Status = x.Status,
                    DelegationAdvancePayment = x.DelegationAdvancePayment,
                    AcceptanceUserApplicationId = x.AcceptanceUserApplicationId,
                    AcceptanceUserApplicationName = x.AcceptanceUserApplicationName,
                    AcceptanceUserApplicationStatus = x.AcceptanceUserApplicationStatus,
                    AcceptanceUserApplicationAcceptanceRoleId = x.AcceptanceUserApplicationAcceptanceRoleId,
                    AcceptanceUserApplicationAcceptanceUserId = x.AcceptanceUserApplicationAcceptanceUserId,
                    AcceptanceUserApplicationAcceptanceUserDisplayName = x.AcceptanceUserApplicationAcceptanceUserDisplayName,
                    AcceptanceUserApplicationAcceptanceUserAvatar = x.AcceptanceUserApplicationAcceptanceUserAvatar,
                    AcceptanceUserApplicationAcceptanceRoleName = x.AcceptanceUserApplicationAcceptanceRoleName,
                    CountryId = x.CountryId,
                    CurrencyRateId = x.CurrencyRateId,
                    CountryName = x.CountryName,
                    CurrencyRateCode = x.CurrencyRateCode,
                    CurrencyRateMid = x.CurrencyRateMid,
                    CurrencyRateName = x.CurrencyRateName,
                    CurrencyRateEffectiveDate = x.CurrencyRateEffectiveDate,
                    ConvertedDelegationAdvancePayment = x.ConvertedDelegationAdvancePayment,

                    Id = x.Id,
                    ChangelogUserDisplayName = x.ChangelogUserDisplayName,
                    ChangelogUserAvatar = x.ChangelogUserAvatar,
                    ChangelogDateTime = x.ChangelogDateTime,
                    ChangelogNote = x.ChangelogNote,
                }).ToList(),
                DelegationAdvancePaymentsAcceptance = appDelegationAdvancePayment.Select(x => new UserApplicationDelegationAdvancePaymentDto
                {
                    Date = x.Date,
                    Status = x.Status,
                    DelegationAdvancePayment = x.DelegationAdvancePayment,
                    AcceptanceUserApplicationId = x.AcceptanceUserApplicationId,
                    AcceptanceUserApplicationName = x.AcceptanceUserApplicationName,
                    AcceptanceUserApplicationStatus = x.AcceptanceUserApplicationStatus,
                    AcceptanceUserApplicationAcceptanceRoleId = x.AcceptanceUserApplicationAcceptanceRoleId,
                    AcceptanceUserApplicationAcceptanceUserId = x.AcceptanceUserApplicationAcceptanceUserId,
                    AcceptanceUserApplicationAcceptanceUserDisplayName = x.AcceptanceUserApplicationAcceptanceUserDisplayName,
                    AcceptanceUserApplicationAcceptanceUserAvatar = x.AcceptanceUserApplicationAcceptanceUserAvatar,
                    AcceptanceUserApplicationAcceptanceRoleName = x.AcceptanceUserApplicationAcceptanceRoleName,
                    CountryId = x.CountryId,
                    CurrencyRateId = x.CurrencyRateId,
                    CountryName = x.CountryName,
                    CurrencyRateCode = x.CurrencyRateCode,
                    CurrencyRateMid = x.CurrencyRateMid,
                    CurrencyRateName = x.CurrencyRateName,
                    CurrencyRateEffectiveDate = x.CurrencyRateEffectiveDate,
                    ConvertedDelegationAdvancePayment = x.ConvertedDelegationAdvancePayment,

                    Id = x.Id,
                    ChangelogUserDisplayName = x.ChangelogUserDisplayName,
                    ChangelogUserAvatar = x.ChangelogUserAvatar,
                    ChangelogDateTime = x.ChangelogDateTime,
                    ChangelogNote = x.ChangelogNote,
                }).ToList()
            };

            // The list always starts with a fixed entry with Id 0, named "Polska", using PLN and
            // zero allowance and limit. The countries configured for the definition follow it.
            model.AvailableDelegationCountries = new List<ApplicationCountryBrief>() {
                    new ApplicationCountryBrief() { Id = 0, Name = "Polska", CurrencyCode = "PLN", DelegationOptions = new ApplicationCountryDelegationOptionsBrief() { DelegationAllowance = 0, DelegationAccommodationLimit = 0 } }
            };
            model.AvailableDelegationCountries.AddRange(availableDelegationCountries);

            // Cancellation rights are set from the definition, the caller's role ids and the
            // caller's id. The admin check right after can only widen them.
            model.SetCancellationPermission(definition, userRoleIds, UserId);

            if (user.IsAdmin())
                model.AllowCancelApplication = true;

            // The flags computed above are combined into the model's Permission object. The sixth
            // argument is whether the definition has a vacation balance element, and the last is
            // whether time is required.
            model.SetPermissions(
                applicationAdminPermission,
                rejectApplication,
                acceptApplication,
                finalAcceptApplication,
                acceptApplicationInsteadOfDeputy,
                definition.VacationBalanceId != null,
                definition.TimeRequired
            );

            // The HR definitions must be loaded first, because the HR values query takes them as
            // input.
            model.HrDataDefinitions = await Mediator.Send(new GetApplicationHrItemsQuery(definition.Id, application.OwnerId, application.Id));
            model.HrValues = await Mediator.Send(new GetUserApplicationHrValuesQuery(id, model.HrDataDefinitions, true));

            // potencjalny problem w przypadku wniosku z akceptacją na koniec (na potwierdzenie - pytamy administratora o zgodę na edycję uwag)
            if (model.Permission.AcceptFinal && model.HrValues.Count > 0
                && application.AcceptanceQueue.Count == 1 && application.AcceptanceQueue.FirstOrDefault()?.Type == ApplicationAcceptanceType.ConfirmAndSend) 
            {
                    // This is set only when the caller may accept finally, HR values exist, and
                    // the acceptance queue holds exactly one step, of type ConfirmAndSend.
                    model.ConfirmAndSend = true;
            }

            // The resend option is shown only when at least one HR value failed to post and the
            // caller holds the role whose id is given as the literal here.
            model.ShowResendHrValues = model.HrValues.Any(x => x.Status == ErpSynchronizationStatusView.PostError)
                && user.InRole(companyId, _cache, "69", true);

            // Collective data entry applies only to range-mode definitions of Number type that
            // have exactly one HR item. HrItemUseNumber copies that item's SettlementModule flag,
            // and is false if there is no item.
            if (definition.ApplicationHrItemRangeMode && definition.ApplicationHrItemType == ApplicationHrItemType.Number && definition.HrItems.Count == 1)
            {
                model.CollectiveDataInput = true;
                model.HrItemUseNumber = definition.HrItems.FirstOrDefault()?.SettlementModule ?? false;
            }

            var attachmentIds = new List<int>();

            // Attachment ids are gathered from every HR definition and from their child elements.
            // Null ids are skipped, and duplicates are not removed.
            foreach (var definitionHrDataDefinition in model.HrDataDefinitions)
            {
                if (definitionHrDataDefinition.Attachment?.Id != null)
                    attachmentIds.Add(definitionHrDataDefinition.Attachment.Id.Value);

                foreach (var definitionHrDataDefinitionChildrenElement in definitionHrDataDefinition.ChildrenElements)
                {
                    if (definitionHrDataDefinitionChildrenElement.Attachment?.Id != null)
                        attachmentIds.Add(definitionHrDataDefinitionChildrenElement.Attachment.Id.Value);
                }
            }

            model.HrAttachments = await Mediator.Send(new GetUserApplicationHrValueAttachmentsQuery(id, attachmentIds));

            // Hiding the balance from a deputy clears only the displayed value. It runs after
            // SetPermissions, so the permission flags set above stay as they are.
            if (_userApplicationRepository.HideBalanceFromDeputy(application.Id, UserId))
                model.VacationBalance = null;

            // Offers uploads only for attachment definitions that allow uploading on an existing
            // application. A definition is skipped when an attachment for it already exists or an
            // HR definition already uses it. The rest need a role match through HasAccess, which
            // also takes the owner and the hide-from-deputy rule into account.
            foreach (var att in definition.AttachmentDefinitions.Where(att => att.CanUploadOnCreatedApplication))
            {
                if (model.Status is ApplicationStatus.Zaakceptowany or ApplicationStatus.Zaakceptowany)
                    break;

                if (!model.Attachments.Any(a => a.DefinitionId == att.Id) 
                    && !model.HrDataDefinitions.Any(x=>x.Attachment is not null && x.Attachment.Id == att.Id))
                {
                    if (att.Roles.Select(r => r.RoleId).ToList().HasAccess(userRoleIds, UserId, application.OwnerId,
                        _userApplicationRepository.HideAttachmentFromDeputy(application.Id, UserId)))
                        model.AttachmentsToUpload.Add(new AttachmentDefinitionResource(att));
                }
            }

            // Opening the details has a side effect. A caller who is not yet a participant of the
            // application's conversation is invited to it.
            if (application.ConversationId != null && !_chatManager.ParticipantExists(application.ConversationId.Value, UserId))
                await _chatManager.ParticipantInvite(application.ConversationId.Value, UserId);

            model.ShowSubstantiationDialog =
                ShowSubstantiationDialog(application, definition, user.Id);

            // Every delegation-related "Can..." flag below is combined with this value.
            bool applicationIsNotClosed = application.Status != ApplicationStatus.Zaakceptowany && application.Status != ApplicationStatus.Zaakceptowany;

            // Only the owner, or a holder of one of the three delegation permissions, gets the
            // saved delegation loaded and mapped into the model.
            bool canSeeDelegationData = application.OwnerId == UserId || CanSettlementsDelegationAcceptance() || CanSettlementsDelegationAcceptanceForce() || CanSettlementsDelegationAdminView();

            // Initial edit flag, used when no delegation is linked. Because it requires
            // DelegationId to be null, it is false for a linked delegation that the caller may not
            // see. When the delegation is loaded, the value is replaced.
            model.CanEditAdditional = applicationIsNotClosed && definition.UseDelegations
                && (application.OwnerId == user.Id || CanSettlementsDelegationEdit() || CanSettlementsDelegationEditCompleted())
                && application.DelegationId is null;

            // Default options come from the definition's rates for the start date. The literal
            // decimals are used only when the definition has no kilometre amounts for that date.
            var delegationKmAmount = definition.GetDelegationKmAmount(application.StartDate);
            model.DelegationOptions = new DelegationOptions("", decimal.Zero, definition.GetDelegationDiet(application.StartDate),
                delegationKmAmount?.DelegationKmCarBiggerAmount ?? 1.15m,
                delegationKmAmount?.DelegationKmCarSmallerAmount ?? 0.89m,
                delegationKmAmount?.DelegationKmMopedAmount ?? 0.42m,
                delegationKmAmount?.DelegationKmMotorcycleAmount ?? 0.69m,
                String.Empty,
                definition.DelegationExchangeRateCalculateMethod, definition.DelegationDietCurrencySource, definition.OtherCostCurrencySource, definition.HideAccounting, definition.DelegationFormatNumber);
            model.DelegationExchangeRateCalculateMethod =
                definition.DelegationExchangeRateCalculateMethod;
            model.DelegationDietCurrencySource = definition.DelegationDietCurrencySource;
            model.OtherCostCurrencySource = definition.OtherCostCurrencySource;

            // An empty role list hides accounting data from everyone; otherwise only from holders
            // of a listed role. Example: roles [5] and a caller with roles [3] gives false, so
            // accounting stays visible even if the definition hides it.
            var hideAccountingRoles = await Mediator.Send(new GetApplicationHideAccountingRolesQuery(definition.Id));
            var hideAccountingForUser = hideAccountingRoles.Count == 0 || hideAccountingRoles.Any(r => userRoleIds.Contains(r));
            model.HideAccounting = definition.HideAccounting && hideAccountingForUser;

            if (canSeeDelegationData && application.DelegationId != null)
            {
                // Trips, their attachments with histories and users, other costs, work times and
                // commuting expenses are loaded along with the delegation histories. AsSplitQuery
                // issues separate SQL queries so the many collections are not multiplied into one
                // large join. The delegation is assumed to exist.
                var savedDelegation = (await _context.Delegations
                    .Include(c => c.DelegationTrips)
                    .ThenInclude(c => c.Attachments)
                    .ThenInclude(c => c.Histories)
                    .ThenInclude(c => c.User)
                    .Include(c => c.Histories).ThenInclude(c => c.Role)
                    .Include(c => c.DelegationTrips)
                    .ThenInclude(c => c.Others)
                    .Include(c => c.DelegationTrips)
                    .ThenInclude(c => c.WorkTimes)
                    .Include(delegation => delegation.DelegationTrips)
                    .ThenInclude(delegationTrip => delegationTrip.CommutingExpenses)
                    .AsSplitQuery()
                    .FirstOrDefaultAsync(x => x.Id == application.DelegationId!.Value))!;

                // The saved delegation's method, currency sources and accounting flag replace the
                // definition's values on the model. The caller's hide-accounting rule still
                // applies.
                model.DelegationExchangeRateCalculateMethod = savedDelegation.DelegationExchangeRateCalculateMethod;

                model.DelegationDietCurrencySource = savedDelegation.DelegationDietCurrencySource;
                model.OtherCostCurrencySource = savedDelegation.OtherCostCurrencySource;
                model.HideAccounting = savedDelegation.HideAccounting && hideAccountingForUser;

                model.DelegationOptions.DelegationExchangeRateCalculateMethod =
                    savedDelegation.DelegationExchangeRateCalculateMethod;

                model.DelegationOptions.DelegationDietCurrencySource = savedDelegation.DelegationDietCurrencySource;
                model.DelegationOptions.OtherCostCurrencySource = savedDelegation.OtherCostCurrencySource;
                model.DelegationOptions.HideAccounting = savedDelegation.HideAccounting && hideAccountingForUser;

                // Recomputed now that the delegation is known. Example: an accepted application
                // requiring settlement, with the only-on-advance setting off and the delegation in
                // SettlementExpense, shows the dialog. If the setting is on and no payment is
                // unsettled, the dialog is hidden.
                delegationSettlementShowDialog =
                    application.Status == ApplicationStatus.Zaakceptowany
                    && application.DelegationId is not null && definition.RequireDelegationSettlement
                    && (!definition.RequireDelegationSettlementOnlyOnAdvanceTaken || advancePaymentsTaken)
                    && !delegationStatuses.Contains(savedDelegation.Status);

                model.DelegationSettlementShowDialog = delegationSettlementShowDialog;

                // The displayed delegation number is composed from the saved format, number, year
                // and month.
                model.DelegationNumber = Domain.Delegation.GetDelegationNumber(
                    savedDelegation.DelegationFormatNumber,
                    savedDelegation.DelegationNumber,
                    savedDelegation.DelegationYear,
                    savedDelegation.DelegationMonth);
                model.DelegationFormatNumber = savedDelegation.DelegationFormatNumber;

                // Delegation history is appended to the same list as the acceptance history, with
                // DelegationStatus set instead of Status. Missing users show as "System". The
                // combined list is sorted again at the end.
                foreach (var history in savedDelegation.Histories.OrderByDescending(x => x.DateTime))
                {
                    var user2 = _repository.User.GetUserDetails(history.UserId, GuidCompanyId) ?? new UserDetails { DisplayName = "System" };
                    var acceptanceRoleName = string.Empty;

                    if (history.RoleId != null)
                    {
                        var role = await Mediator.Send(new FindRoleQuery(history.RoleId.Value));
                        acceptanceRoleName = role.Name;
                    }

                    model.HistoryUsers.Add(new AcceptanceHistoryUser
                    {
                        User = user2,
                        DelegationStatus = history.Status,
                        Note = history.Note,
                        DateTime = history.DateTime.ToUnixTimestamp(),
                        AcceptanceRoleId = history.RoleId,
                        AcceptanceRoleName = acceptanceRoleName
                    });
                }

                // The settlement date is sent as a yyyy-MM-dd string, or null when there is none.
                model.DelegationSettlementDate = savedDelegation.DelegationSettlementDate?.ToString("yyyy-MM-dd");
                model.DelegationNote = savedDelegation.Note;
                model.DelegationBankAccount = savedDelegation.BankAccount;
                model.DelegationBankAccountParentId = definition.BankAccountParentId;
                model.DelegationId = savedDelegation.Id;
                model.DelegationNoteCreatedDate = savedDelegation.NoteCreatedDate.ToUnixTimestamp();
                // The options are rebuilt from the saved amounts, keeping the saved delegation's
                // method, currency and accounting values.
                model.DelegationOptions = new DelegationOptions(
                    savedDelegation.DelegationSettlementDate?.ToString("yyyy-MM-dd"),
                    savedDelegation.TotalCost,
                    savedDelegation.DietAmount,
                    savedDelegation.KmCarBiggerAmount,
                    savedDelegation.KmCarSmallerAmount,
                    savedDelegation.KmMopedAmount,
                    savedDelegation.KmMotorcycleAmount,
                    default!, savedDelegation.DelegationExchangeRateCalculateMethod, savedDelegation.DelegationDietCurrencySource, savedDelegation.OtherCostCurrencySource, savedDelegation.HideAccounting && hideAccountingForUser,
                    definition.DelegationFormatNumber);
                // The acceptance person and role name are exposed only after the application is
                // accepted, and only when the saved delegation records them.
                if (application.Accepted() && !string.IsNullOrWhiteSpace(savedDelegation.AcceptancePersonId))
                {
                    var acceptancePerson = _repository.User.GetUserDetails(savedDelegation.AcceptancePersonId, GuidCompanyId);
                    if (acceptancePerson is not null)
                        model.DelegationAcceptancePerson = acceptancePerson;
                }

                if (application.Accepted() && savedDelegation.AcceptanceRoleId is not null)
                {
                    var role = await Mediator.Send(new FindRoleQuery(savedDelegation.AcceptanceRoleId.Value));
                    model.DelegationAcceptanceRoleName = role.Name;
                }

                // The author of the delegation note is looked up without a company id, unlike the
                // other user lookups here.
                if (!string.IsNullOrWhiteSpace(savedDelegation.NoteUserId))
                {
                    var authorNoteUser = _repository.User.GetUserDetails(savedDelegation.NoteUserId);
                    if (authorNoteUser is not null)
                        model.DelegationNoteUser = authorNoteUser;
                }

                // Each trip is mapped to a resource. Dates become Unix timestamps, times become
                // short time strings, and the remaining fields are copied directly.
                foreach (var trip in savedDelegation.DelegationTrips)
                {
                    var tripResource = new DelegationTripResource();
                    tripResource.Id = trip.Id;
                    tripResource.Name = trip.Name;
                    tripResource.AccommodationDays = trip.AccommodationDays;
                    tripResource.AccommodationExpenses = trip.AccommodationExpenses;
                    // A work time without a WorkTimeId is sent with 0.
                    tripResource.WorkTimes = trip.WorkTimes.Select(w => new DelegationWorkTimeResource
                    {
                        Id = w.Id,
                        StartDate = w.StartDate.ToUnixTimestamp(),
                        StartTime = w.Entrance.ToShortTime(),
                        EndTime = w.Exit.ToShortTime(),
                        WorkTimeId = w.WorkTimeId ?? default,
                        Description = w.Description,
                    }).ToList();
                    tripResource.AbroadBreakfastCount = trip.AbroadBreakfastCount;
                    tripResource.AbroadDinnerCount = trip.AbroadDinnerCount;
                    tripResource.AbroadSupperCount = trip.AbroadSupperCount;
                    tripResource.AbroadEndDate = trip.AbroadDateEnd.ToUnixTimestamp();
                    tripResource.AbroadStartDate = trip.AbroadDateStart.ToUnixTimestamp();
                    tripResource.AbroadTimeEnd = trip.AbroadTimeEnd.ToShortTime();
                    tripResource.AbroadTimeStart = trip.AbroadTimeStart.ToShortTime();
                    tripResource.AbroadTravelTimeMode = trip.AbroadTravelTimeMode;
                    tripResource.CountryId = trip.CountryId;
                    tripResource.ProjectDictionaryValueId = trip.ProjectDictionaryValueId;
                    tripResource.BreakfastCount = trip.BreakfastCount;
                    tripResource.CommutingExpenses = trip.CommutingExpenses;
                    tripResource.DinnerCount = trip.DinnerCount;
                    tripResource.EndDate = trip.DateEnd.ToUnixTimestamp();
                    tripResource.KmMoped = trip.KmMoped;
                    tripResource.KmMotorcycle = trip.KmMotorcycle;
                    tripResource.StartDate = trip.DateStart.ToUnixTimestamp();
                    tripResource.SupperCount = trip.SupperCount;
                    tripResource.TicketPrice = trip.TicketPrice;
                    tripResource.KmCarBigger = trip.KmCarBigger;
                    tripResource.LocalTransportExpenses = trip.LocalTransportExpenses;
                    tripResource.TimeEnd = trip.TimeEnd.ToShortTime();
                    tripResource.TimeStart = trip.TimeStart.ToShortTime();
                    tripResource.KmCarSmaller = trip.KmCarSmaller;
                    tripResource.LocalTransportLumpSumDays = trip.LocalTransportLumpSumDays;
                    tripResource.AccommodationExpensesCardPay = trip.AccommodationExpensesCardPay;
                    tripResource.AbroadAccommodationExpensesCardPay = trip.AbroadAccommodationExpensesCardPay;
                    tripResource.TicketPriceCardPay = trip.TicketPriceCardPay;
                    tripResource.AccommodationExpensesCardPayValue = trip.AccommodationExpensesCardPayValue;
                    tripResource.AbroadAccommodationExpensesCardPayValue =
                        trip.AbroadAccommodationExpensesCardPayValue;
                    tripResource.LocalTransportExpensesCardPay = trip.LocalTransportExpensesCardPay;
                    tripResource.AbroadLocalTransportExpensesCardPay = trip.AbroadLocalTransportExpensesCardPay;
                    tripResource.TicketPriceCardPayValue = trip.TicketPriceCardPayValue;
                    tripResource.LocalTransportExpensesCardPayValue = trip.LocalTransportExpensesCardPayValue;
                    tripResource.AbroadLocalTransportExpensesCardPayValue =
                        trip.AbroadLocalTransportExpensesCardPayValue;
                    tripResource.Transit = trip.Transit;
                    tripResource.ToPlaceOfResidence = trip.ToPlaceOfResidence;
                    tripResource.HospitalStay = trip.HospitalStay;
                    tripResource.LocalTransportExpensesAbroad = trip.LocalTransportExpensesAbroad;
                    tripResource.LocalTransportLumpSumDaysAbroad = trip.LocalTransportLumpSumDaysAbroad;
                    tripResource.AccommodationDaysAbroad = trip.AccommodationDaysAbroad;
                    tripResource.AccommodationExpensesAbroad = trip.AccommodationExpensesAbroad;
                    tripResource.AccommodationExpensesAbroadSelectedCurrency =
                        trip.AccommodationExpensesAbroadSelectedCurrency;
                    tripResource.LocalTransportExpensesAbroadSelectedCurrency =
                        trip.LocalTransportExpensesAbroadSelectedCurrency;
                    tripResource.ReturnInNightHours = trip.ReturnInNightHours;
                    // Currency for an other cost: with a rate id, the mid, name and code come from
                    // that currency rate, and FirstAsync throws if the rate is missing. With only
                    // a country, the code comes from the country and the mid from the stored value
                    // or 0, while the name stays empty. With neither, all three stay 0 or empty.
                    foreach (var o in trip.Others)
                    {
                        decimal currencyMid = 0;
                        var currencyName = "";
                        string currencyCode = "";
                        if (o.CurrencyRateId != null)
                        {
                            var result2 = await _context.CurrencyRates.Select(x => new
                            {
                                x.Id,
                                x.Mid,
                                x.Currency.Name,
                                x.Currency.Code
                            }).FirstAsync(x => x.Id == o.CurrencyRateId);
                            currencyMid = result2.Mid;
                            currencyName = result2.Name;
                            currencyCode = result2.Code;
                        }
                        else if (o.CountryId != null)
                        {
                            var country = await Mediator.Send(new GetCountryByIdQuery(o.CountryId.Value));
                            currencyMid = o.CurrencyMid ?? 0;
                            currencyCode = country.CurrencyCode;
                        }

                        tripResource.Others.Add(new DelegationOtherResource()
                        {
                            Cost = o.Cost,
                            Value = o.Name,
                            CurrencyMode = o.CurrencyMode,
                            CardPay = o.CardPay,
                            CardPayValue = o.CardPayValue,
                            Day = o.Day?.ToString("yyyy-MM-dd"),
                            CountryId = o.CountryId,
                            CurrencyRateId = o.CurrencyRateId,
                            CurrencyMid = currencyMid,
                            CurrencyCode = currencyCode,
                            CurrencyName = currencyName
                        });
                    }

                    // Attachment creators are resolved one by one. Histories are ordered by
                    // descending Id, and their display names rely on the user included by the
                    // delegation query.
                    foreach (var attachment in trip.Attachments)
                    {
                        var userDetails = _repository.User.GetUserDetails(attachment.CreatedUser);

                        var attachmentResource = new DelegationAttachmentResource
                        {
                            Id = attachment.Id,
                            Description = attachment.Description,
                            Name = attachment.Name,
                            CreatedDate = attachment.CreatedDate.ToUnixTimestamp(),
                            CreatedUser = userDetails,
                            FileId = attachment.FileId,
                            Section = attachment.Section,
                            Size = attachment.Size,
                            Type = attachment.Type,
                            Histories = attachment.Histories.OrderByDescending(c => c.Id).Select(history =>
                                new DelegationAttachmentHistories
                            {
                                DisplayName = history.User.DisplayName,
                                DateTime = history.DateTime.ToUnixTimestamp()
                            }).ToList()
                        };

                        tripResource.Attachments.Add(attachmentResource);
                    }

                    model.Delegations.Add(tripResource);
                }

                // The delegation status is exposed only once the application has been accepted or
                // rejected.
                if (application.Accepted() || application.Rejected())
                {
                    model.DelegationStatus = savedDelegation.Status;
                }

                // Holding either delegation edit permission counts as general edit rights in the
                // checks below.
                var c1 = CanSettlementsDelegationEdit() || CanSettlementsDelegationEditCompleted();

                var canEditAdditional = false;
                var canWaitingForAcceptAdditional = false;
                var applicationAccepted = application.Status == ApplicationStatus.Zaakceptowany;

                var saved = new List<DelegationStatus>
                {
                    DelegationStatus.SettlementExpense,
                    DelegationStatus.ExpenseAccepted,
                    DelegationStatus.Returned,
                    DelegationStatus.Expensedisposition
                };

                // In these four statuses, the owner or an editor may edit only when the delegation
                // is ExpenseAccepted or Returned. Waiting-for-accept follows the application's
                // acceptance for all four.
                if (saved.Contains(savedDelegation.Status))
                {
                    if (savedDelegation.Status is DelegationStatus.ExpenseAccepted or DelegationStatus.Returned
                        && (application.OwnerId == user.Id || c1))
                    {
                        canEditAdditional = true;
                    }

                    canWaitingForAcceptAdditional = application.Accepted();
                }

                var editableStatuses = new List<DelegationStatus>
                {
                    DelegationStatus.SettlementExpense,
                    DelegationStatus.Expense,
                    DelegationStatus.ExpenseAccepted,
                    DelegationStatus.Expensedisposition
                };

                // Editors may also edit in these statuses whoever the owner is, which widens the
                // rule above.
                if (editableStatuses.Contains(savedDelegation.Status) && c1)
                {
                    canEditAdditional = true;
                }

                var saved3 = new List<DelegationStatus>();
                saved3.Add(DelegationStatus.Settled);
                // A settled delegation stays editable only for holders of the edit-completed
                // permission, and only on an accepted application.
                if (saved3.Contains(savedDelegation.Status) && CanSettlementsDelegationEditCompleted() && applicationAccepted)
                {
                    canEditAdditional = true;
                }

                // Replaces the initial value from before the delegation was loaded. Example: a
                // Returned delegation viewed by its owner on an open application gives true.
                model.CanEditAdditional = applicationIsNotClosed && canEditAdditional;

                var hasDelegationTrips = savedDelegation.DelegationTrips.Count > 0;
                // Waiting for accept also needs the owner, not the caller, to be allowed to see
                // the whole delegation section, and at least one trip.
                model.CanWaitingForAcceptAdditional = applicationIsNotClosed && canWaitingForAcceptAdditional
                    && _delegationRepository.CanSeeWholeDelegationSection(companyId, application.OwnerId, definition)
                    && hasDelegationTrips;

                // Both status sets hold the same two values. They are passed separately to the
                // accept and return checks.
                var returnStatuses = new[] { DelegationStatus.Expense, DelegationStatus.Settled };
                var acceptStatuses = new[] { DelegationStatus.Expense, DelegationStatus.Settled };

                // One access check serves both accept flags below. Which flag comes out true
                // depends on whether the caller holds the ordinary or the forced delegation
                // acceptance permission.
                var delegationCanAccept = application.Accepted() && DelegationController.AcceptDelegationAccess(
                    savedDelegation,
                    application.OwnerId,
                    UserId,
                    companyId,
                    CanSettlementsDelegationAcceptance() || CanSettlementsDelegationAcceptanceForce(),
                    _cache,
                    _repository,
                    acceptStatuses,
                    IsAdmin(),
                    user.GetUserRoleIds(companyId).ToList(),
                    companyUserIds);

                model.CanAcceptAdditional = CanSettlementsDelegationAcceptance() && applicationIsNotClosed && delegationCanAccept;
                model.CanFinalAcceptAdditional = CanSettlementsDelegationAcceptanceForce() && applicationIsNotClosed && delegationCanAccept;

                // Return also requires the delegation's current status to be in the return set, on
                // top of the same access check run with that set.
                model.CanReturnAdditional = application.Accepted() && applicationIsNotClosed
                    && DelegationController.AcceptDelegationAccess(
                        savedDelegation,
                        application.OwnerId,
                        UserId,
                        companyId,
                        CanSettlementsDelegationAcceptance() || CanSettlementsDelegationAcceptanceForce(),
                        _cache,
                        _repository,
                        returnStatuses,
                        IsAdmin(),
                        user.GetUserRoleIds(companyId).ToList(),
                        companyUserIds)
                    && returnStatuses.Contains(savedDelegation.Status);
            }

            // Rejecting an advance payment needs an open application, some accept capability over
            // the application or its delegation, and at least one unsettled advance payment.
            model.CanRejectDelegationAdvancePayment = applicationIsNotClosed
                && (model.CanAcceptAdditional || model.Permission.Accept || model.Permission.AcceptFinal)
                && advancePaymentsTaken;

            // Re-sorting merges the acceptance and delegation histories into one list, newest
            // first.
            model.HistoryUsers = model.HistoryUsers.OrderByDescending(c => c.DateTime).ToList();

            return Ok(model);
        }

        #endregion

        #region UTILS

        /// <summary>
        /// Decides ordinary acceptance. It returns false for a definition without an acceptance
        /// role path, for ConfirmAndSend or AcceptAndSend steps, and for callers without the accept
        /// permission. Role-based steps pass only if the current role is on the path. Other steps
        /// pass when the caller holds the current acceptance role, or, when no role is set, when a
        /// queue role id or the owner's manager is in the caller's structure or the manager is the
        /// caller.
        /// </summary>
        private static bool AcceptApplicationAccess(
            UserApplication application,
            ApplicationBase definition,
            string userId,
            bool roleAcceptAccess,
            Guid? userDesiredCompany,
            Application.Core.Container.ICache cs,
            IRepositoryWrapper repo,
            ICollection<string> userStructureIds
        )
        {
            // The property pattern is true both for a null path and for an empty one.
            if (definition.AcceptanceRolePath is not {Count: > 0})
            {
                return false;
            }
            
            // Assumes the queue yields an acceptance type; a null would throw here.
            var acceptanceType = application.AcceptanceQueue.GetAcceptanceType()!.Type;
            var acceptanceRoleId = application.AcceptanceRoleId;

            if (acceptanceType == ApplicationAcceptanceType.ConfirmAndSend
                || acceptanceType == ApplicationAcceptanceType.AcceptAndSend)
            {
                return false;
            }

            if (!roleAcceptAccess)
            {
                return false;
            }

            if (acceptanceType == ApplicationAcceptanceType.Role ||
                acceptanceType == ApplicationAcceptanceType.ListedMultipleRole)
            {
                // For role-based types, a current acceptance role that is missing from the path,
                // or null, denies acceptance.
                if (definition.AcceptanceRolePath?.Any(x => x.RoleId == acceptanceRoleId) != true)
                    return false;

            }

            //Czy w bieżącym stanowisku użytkownik wydający jest przełożonym wnioskodawcy?
            //Aktualnie wykorzystywana w przypadku wnioskowania o wydatki. 
            else
            {
                // With no current acceptance role, the owner's manager is looked up. Example: the
                // manager is "m1" and userStructureIds contains "m1", so the result is true even
                // if no queue role matches.
                if (acceptanceRoleId == null)
                {
                    var roles = application.AcceptanceQueue.GetRolesForType();
                    var userManager = repo.UserApplication.GetUserManager(application.OwnerId, application.CompanyId);
                    var managerUserStructure = userStructureIds.Contains(userManager) || userId == userManager;
                    return roles.Any(item => userStructureIds.Contains(item)) || managerUserStructure;
                }

                // Otherwise the caller must personally hold the application's current acceptance
                // role in the given company.
                var userRoles = cs.FindUser(userId).GetUserRoleIds(userDesiredCompany);
                return userRoles.Any(item => item == acceptanceRoleId); // wyszukuje czy rola z akceptacji jest rola wystawiającego
            }

            // Reached only by role-based steps whose current role is on the definition's path.
            return true;
        }

        /// <summary>
        /// Every group row is loaded into memory first, then filtered to deputy-type groups of the
        /// company whose ids are in the list. An empty id list gives an empty result, and names
        /// come back in the order the rows were read.
        /// </summary>
        public async Task<ICollection<string>> GetDeputyGroupNames(List<int> groupIds, Guid companyId)
        {
            return (await this._context.Groups
                    .ToListAsync())
                .Where(g => g.CompanyId == companyId && groupIds.Contains(g.Id) && g.Type == GroupType.Deputy)
                    .Select(g => g.Name)
                    .ToList();
        }

        #endregion
    }
}
