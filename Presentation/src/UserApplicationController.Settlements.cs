/*
 * Handles settlements attached to user applications, plus a few single-application actions.
 * Settlements can be created or edited only while their application is in WaitingOwner. Accept,
 * reject and export work on batches of ids. After each write the code commits and then reloads the
 * settlement cache by id; accept and reject also reload the affected applications. The list
 * endpoints compute cost from the settlement's time range and rate. Substantiation updates are
 * gated by ShowSubstantiationDialog, date changes go through Mediator, and CancelAccess and
 * IsDeputyAccepted are static predicates built from status, ownership and permissions.
 */
using Application.Abstractions;
using Application.CaApplication.ApplicationRoles.Queries.FindRole;
using Application.CaApplication.UserApplications.Commands;
using Application.Controllers.Resources;
using Application.Controllers.ViewModels;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Container;
using Application.Core.Repositories.Settlement;
using Application.Core.Solid.Cache;
using Domain;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace Presentation.Controllers;

public partial class UserApplicationController : CoreController
{
    /// <summary>
    /// The application is read from the cache, not the database. First throws when it is absent.
    /// The new settlement copies the application's acceptance role and user, so it follows the same
    /// approver.
    /// </summary>
    [Authorize(Policy = AuthRoles.CanApplication)]
    [HttpPost("settlement/{applicationId}")]
    public async Task<IActionResult> CreateSettlement([FromBody] CreateSettlementResource settlementResource, int applicationId)
    {
        if (!ModelState.IsValid)
        {
            return BadRequest(ModelState);
        }

        if (string.IsNullOrWhiteSpace(settlementResource.Number))
        {
            return BadRequest();
        }

        var application = _userApplicationCache.GetCache().First(c => c.Id == applicationId);

        if (application.Status != ApplicationStatus.WaitingOwner)
        {
            return StatusCode(StatusCodes.Status403Forbidden, "Nie mozna edytować wniosek o danym statusie");
        }

        // Only the day part of the requested date is kept; times are stored separately.
        var newSettlement = new Settlement(settlementResource.Date.ToDateTime().Date,
            settlementResource.Description, settlementResource.Number, settlementResource.RatePerHour,
            settlementResource.GetStartTime(), settlementResource.GetTimeEnd(), settlementResource.UserId,
            application.AcceptanceRoleId, application.AcceptanceUserId)
        {
            CompanyId = GuidCompanyId,
            ApplicationId = applicationId,
        };

        await _context.Settlements.AddAsync(newSettlement);
        // The new Id exists only after the commit, so the cache reload must come after it.
        await _repository.Commit();

        await _settlementCache.LoadByCondition(settlement => settlement.Id == newSettlement.Id, _context, true);

        return Ok();
    }

    [Authorize(Policy = AuthRoles.CanApplication)]
    [HttpPut("settlement")]
    public async Task<IActionResult> UpdateSettlement([FromBody] SettlementResource settlementResource)
    {
        if (!ModelState.IsValid)
        {
            return BadRequest(ModelState);
        }
        
        // FirstAsync throws when the id does not exist instead of returning 404.
        var settlement = await _context.Settlements.FirstAsync(c => c.Id == settlementResource.Id);

        // Access is checked before status, so a caller without access gets Forbid even when the
        // status would also block the edit.
        if (!_userApplicationRepository.UserApplicationAccess(UserId, GuidCompanyId, settlement.ApplicationId))
        {
            return Forbid();
        }

        if (_userApplicationCache.Find(settlement.ApplicationId).Status != ApplicationStatus.WaitingOwner)
        {
            return StatusCode(StatusCodes.Status403Forbidden, "Nie mozna edytować wniosek o danym statusie");
        }
        
        settlement.Date = settlementResource.Date.ToDateTime().Date;
        // The start and end times arrive as milliseconds and are converted by the entity's
        // setters.
        settlement.SetStartTimeFromMilliseconds(settlementResource.TimeStart);
        settlement.SetEndTimeFromMilliseconds(settlementResource.TimeEnd);
        settlement.Description = settlementResource.Description;
        settlement.RatePerHour = settlementResource.RatePerHour;
        settlement.UserId = settlementResource.UserId;

        await _repository.Commit();
        
        await _settlementCache.LoadByCondition(s => s.Id == settlement.Id, _context, true);

        return Ok();
    }

    [Authorize(Policy = AuthRoles.CanSettlementsUcpAcceptance)]
    [HttpPost("settlement/reject")]
    public async Task<IActionResult> RejectSettlements([FromBody] List<SettlementResource> settlementResources)
    {
        // An empty batch returns Ok without touching the database or caches.
        if (settlementResources.Count == 0)
        {
            return Ok();
        }

        var ids = settlementResources.Select(c => c.Id).ToList();
        // The caller's role ids for this company go to the repository, which decides what it may
        // reject.
        var roles = _cache.Find(UserId).GetUserRoleIds(GuidCompanyId).ToList();
        // The application ids are read from the cache before the change, so their applications can
        // be reloaded afterwards.
        var cache = _settlementCache.Where(c => ids.Contains(c.Id)).ToList();
        var applicationIds = cache.Select(c => c.ApplicationId).Distinct().ToList();
        await _repository.UserApplication.RejectSettlements(ids, UserId, roles);
        await _repository.Commit();
        
        await _settlementCache.LoadByCondition(c => ids.Contains(c.Id), _context, true);
        await _userApplicationCache.LoadByCondition(c => applicationIds.Contains(c.Id), _context, true);

        return Ok();
    }

    [Authorize(Policy = AuthRoles.CanSettlementsUcpAcceptance)]
    [HttpPost("settlement/accept")]
    public async Task<IActionResult> AcceptSettlements([FromBody] List<SettlementResource> settlementResources)
    {
        if (settlementResources.Count == 0)
        {
            return Ok();
        }

        var ids = settlementResources.Select(c => c.Id).ToList();
        // Same flow as rejection: roles for the company, affected applications taken first, both
        // caches reloaded after the commit.
        var roles = _cache.Find(UserId).GetUserRoleIds(GuidCompanyId).ToList();

        var cache = _settlementCache.Where(c => ids.Contains(c.Id)).ToList();
        
        var applicationIds = cache.Select(c => c.ApplicationId).Distinct().ToList();
        await _repository.UserApplication.AcceptanceSettlements(ids, UserId, roles);
        await _repository.Commit();

        await _settlementCache.LoadByCondition(c => ids.Contains(c.Id), _context, true);
        await _userApplicationCache.LoadByCondition(c => applicationIds.Contains(c.Id), _context, true);

        return Ok();
    }

    [Authorize(Policy = AuthRoles.CanSettlementsUcp)]
    [HttpGet("settlement")]
    public async Task<IActionResult> GetSettlements()
    {
        var settlements = _settlementCache.Where(c => c.CompanyId == GuidCompanyId).ToList();
        var mappedSettlements = new List<SettlementResource>();

        foreach (var settlement in settlements)
        {
            var user = _cache.FindUser(settlement.UserId);
            
            // An end at or before the start is treated as the next day. A 22:00 to 02:00
            // settlement becomes four hours, and equal times count as 24 hours.
            var startTime = settlement.Date.Date.SetTimeSpan(settlement.TimeStart);
            var endTime = settlement.Date.Date.SetTimeSpan(settlement.TimeEnd);
            
            if (endTime <= startTime)
            {
                endTime = endTime.AddDays(1);
            }
            
            var calculatedCost = settlement.RatePerHour.CalculateCost(startTime, endTime);

            var acceptanceRole = string.Empty;
            if (settlement.AcceptanceRoleId != null)
            {
                // One Mediator query runs per settlement that has a role. Settlements without a
                // role get an empty label.
                var role = await Mediator.Send(new FindRoleQuery((int)settlement.AcceptanceRoleId));
                
                acceptanceRole = role.Name;
            }
            
            mappedSettlements.Add(new SettlementResource()
            {
                Id = settlement.Id,
                Date = settlement.Date.Date.ToUnixTimestamp(),
                Description = settlement.Description,
                Number = settlement.Number,
                Status = settlement.Status,
                ApplicationId = settlement.ApplicationId,
                CalculatedValue = calculatedCost,
                EmployersCost = calculatedCost * 1.2m,
                DisplayName = user.DisplayName,
                TimeEnd = endTime.ToUnixTimestamp(),
                TimeStart = startTime.ToUnixTimestamp(),
                ErpStatus = settlement.ErpStatus,
                UserId = settlement.UserId,
                AcceptanceRoleId = settlement.AcceptanceRoleId,
                AcceptanceRoleLabel = acceptanceRole,
                RatePerHour = settlement.RatePerHour,
                AcceptanceUserId = settlement.AcceptanceUserId
            });
        }
        
        return Ok(mappedSettlements);
    }

    [Authorize(Policy = AuthRoles.CanSettlementsUcpAcceptance)]
    [HttpPost("settlement/export")]
    public async Task<IActionResult> ExportSettlements([FromBody] List<SettlementResource> settlementResources)
    {
        if (settlementResources.Count == 0)
        {
            return Ok();
        }

        var ids = settlementResources.Select(c => c.Id).ToList();

        // Only the repository marks the ids ready for export. Applications are not reloaded here.
        await _repository.UserApplication.SettlementsReadyToExport(ids);
        await _repository.Commit();

        await _settlementCache.LoadByCondition(c => ids.Contains(c.Id), _context, true);

        return Ok();
    }

    [Authorize(Policy = AuthRoles.CanApplication)]
    [HttpGet("settlement/{applicationId}")]
    public async Task<IActionResult> GetSettlements(int applicationId)
    {
        // Uses the same mapping and cost rules as the company-wide list, filtered to one
        // application.
        var settlements = _settlementCache.Where(c => c.ApplicationId == applicationId).ToList();
        var mappedSettlements = new List<SettlementResource>();

        foreach (var settlement in settlements)
        {
            var user = _cache.FindUser(settlement.UserId);
            
            var startTime = settlement.Date.Date.SetTimeSpan(settlement.TimeStart);
            var endTime = settlement.Date.Date.SetTimeSpan(settlement.TimeEnd);
            
            if (endTime <= startTime)
            {
                endTime = endTime.AddDays(1);
            }
            
            var calculatedCost = settlement.RatePerHour.CalculateCost(startTime, endTime);
            
            var acceptanceRole = string.Empty;
            if (settlement.AcceptanceRoleId != null)
            {
                var role = await Mediator.Send(new FindRoleQuery((int)settlement.AcceptanceRoleId));
                
                acceptanceRole = role.Name;
            }

            mappedSettlements.Add(new SettlementResource()
            {
                Id = settlement.Id,
                Date = settlement.Date.Date.ToUnixTimestamp(),
                Description = settlement.Description,
                Number = settlement.Number,
                Status = settlement.Status,
                ApplicationId = settlement.ApplicationId,
                CalculatedValue = calculatedCost,
                EmployersCost = calculatedCost * 1.2m,
                DisplayName = user.DisplayName,
                TimeEnd = endTime.ToUnixTimestamp(),
                TimeStart = startTime.ToUnixTimestamp(),
                ErpStatus = settlement.ErpStatus,
                UserId = settlement.UserId,
                AcceptanceRoleId = settlement.AcceptanceRoleId,
                AcceptanceRoleLabel = acceptanceRole,
                RatePerHour = settlement.RatePerHour,
                AcceptanceUserId = settlement.AcceptanceUserId
            });
        }
        
        return Ok(mappedSettlements);
    }

    [Authorize]
    [HttpPut("substantiation/{id}")]
    public async Task<IActionResult> UpdateSubstantiation(int id, [FromBody] UpdateSubstantiationModel model)
    {
        var application = await _context.UserApplications.FindAsync(id);

        if (application is null)
        {
            return NotFound();
        }

        var definition = _applicationCache.Find(application.ApplicationId);

        // The dialog rules are checked before model validation, so an invalid body for a blocked
        // application gets a bare 400.
        var showSubstantiationDialog = ShowSubstantiationDialog(application, definition, UserId);

        if (!showSubstantiationDialog)
        {
            return BadRequest();
        }

        if (!ModelState.IsValid)
        {
            return BadRequest(ModelState);
        }

        application.Substantiation = model.Substantiation;

        // The change is saved straight on the context before the cache reload reads it.
        await _context.SaveChangesAsync();
        
        await _userApplicationCache.LoadByCondition(c => c.Id == application.Id, _context, true);

        return Ok();
    }
    /// <summary>
    /// True only when no substantiation is stored yet, the field is Optional, the caller owns the
    /// application, its status is not Anulowany, and its ErpStatus is not Wyslany.
    /// </summary>
    private bool ShowSubstantiationDialog(UserApplication application, ApplicationBase definition, string userId)
    {

        if (!string.IsNullOrWhiteSpace(application.Substantiation))
        {
            return false;
        }

        if (definition.SubstantiationAccess != ApplicationFieldAccess.Optional)
        {
            return false;
        }
        
        if (application.OwnerId != userId)
        {
            return false;
        }

        if (application.Status == ApplicationStatus.Anulowany ||
            application.Status == ApplicationStatus.Anulowany)
        {
            return false;
        }

        if (application.ErpStatus == ErpStatus.Wyslany)
        {
            return false;
        }

        return true;
    }

    [Authorize(Policy = AuthRoles.CanApplicationChangeDate)]
    [HttpPut("dates")]
    public async Task<IActionResult> ChangeDates([FromBody] ChangeDatesModel model)
    {
        // Forbidden, BadRequest and NotFound results map to their matching responses. A BadRequest
        // carries its first error only when that error is not blank. Any other failure keeps its
        // own status code.
        var result = await Mediator.Send(new ChangeUserApplicationDatesCommand(model.ApplicationId, model.StartDate,
            model.EndDate, model.TimeStart, model.TimeEnd));

        if (result.Failed)
        {
            if (result.HttpStatusCode == System.Net.HttpStatusCode.Forbidden)
            {
                return Forbid();
            }


            if (result.HttpStatusCode == System.Net.HttpStatusCode.BadRequest)
            {
                return !string.IsNullOrWhiteSpace(result.FirstError) ? BadRequest(result!.FirstError) : BadRequest();
            }

            if (result.HttpStatusCode == System.Net.HttpStatusCode.NotFound)
            {
                return NotFound();
            }

            return StatusCode(result.StatusCode, result.FirstError);
        }

        return Ok();
    }

    [Authorize(Policy = AuthRoles.CanApplicationSendToErp)]
    [HttpGet("resend-hr-values/{id}")]
    public async Task<IActionResult> ResendHrValuesForUserApplicationById(int id)
    {
        var application = await _context.UserApplications.FirstOrDefaultAsync(u => u.Id == id);

        if (application is null)
        {
            return NotFound();
        }

        // Only an application whose ErpStatus is BladWyslania and that was created in ERP is
        // queued again. Problem responds with status 500.
        if (application.ErpStatus is not (ErpStatus.BladWyslania or ErpStatus.BladWyslania))
        {
            return Problem($"Nie można wysłać wniosku o statusie {application.ErpStatus}");
        }

        if (!application.CreatedInErp)
        {
            return Problem($"Wniosek wygląd, że nie jest aktualnie w ERP czy to nie problem?: {id}");
        }

        // Setting OczekiwanieNaWysylke queues the application for sending again. The
        // user-application cache is not reloaded here.
        application.ErpStatus = ErpStatus.OczekiwanieNaWysylke;

        await _context.SaveChangesAsync();

        return Ok();
    }

    /// <summary>
    /// Cancellation definitions, settlement definitions, applications with an accepted ERP
    /// delegation, and applications whose acceptance user is the owner can never be cancelled here.
    /// </summary>
    public static bool CancelAccess(UserApplication application, ApplicationBase definition, string userId,
        bool canApplicationCancelAccepted, bool isAdmin, bool canApplicationCancelAcceptedAll, bool hasAcceptedErpDelegation)
    {
        if (definition.IsCancellationApplication)
        {
            return false;
        }
        if (definition.UseSettlements)
        {
            return false;
        }
        if (hasAcceptedErpDelegation)
        {
            return false;
        }
        if (application.AcceptanceUserId == application.OwnerId)
        {
            return false;
        }

        var today = DateTime.Today;

        // A start date of today counts as consumed; only a later start date counts as not
        // consumed.
        var notConsumed = application.StartDate.Date > today;

       
        // Wniosek jest widoczny bo został zakoczony, ale ma datę w której wnioskodawca nadal może wykorzystać wniosek - wnoisek dalej mozna anulować
        if (application.OwnerId == userId)
        {
            // The owner may always cancel while the status is WaitingOwner, Nowy or
            // WaitingForAverageDelegation. In any other status except Anulowany, this needs a
            // future start and the accepted-cancel permission.
            if(application.Status == ApplicationStatus.WaitingOwner || application.Status == ApplicationStatus.Nowy || application.Status == ApplicationStatus.WaitingForAverageDelegation)
            {
                return true;
            }
            var statusCorrect = application.Status != ApplicationStatus.Anulowany &&
                application.Status != ApplicationStatus.Anulowany;
            if (notConsumed && statusCorrect && canApplicationCancelAccepted)
            {
                return true;
            }
        }
        // && binds tighter than ||. Any user, including the owner, may therefore cancel a Nowy
        // application with a future start and the accepted-cancel permission, or as admin, or with
        // the cancel-all permission.
        if ((notConsumed && canApplicationCancelAccepted ||
            isAdmin ||
            canApplicationCancelAcceptedAll) && application.Status == ApplicationStatus.Nowy)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Settlement definitions always count as deputy-accepted. Otherwise the result is true when no
    /// deputy is set, or the status is outside Nowy, WaitingOwner and WaitingForAverageDelegation,
    /// or the deputy has accepted. For example, a Nowy application with a deputy who has not yet
    /// accepted gives false.
    /// </summary>
    private static bool IsDeputyAccepted(UserApplication application, ApplicationBase definition)
    {
        if (definition.UseSettlements)
        {
            return true;
        }
        
        var statusCorrect = application.Status is ApplicationStatus.Nowy or ApplicationStatus.WaitingOwner or ApplicationStatus.WaitingForAverageDelegation;
        
        return (!(!string.IsNullOrWhiteSpace(application.DeputyId) && statusCorrect)) || application.DeputyAccepted;

    }
}
