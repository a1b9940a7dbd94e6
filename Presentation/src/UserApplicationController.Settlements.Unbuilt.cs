// Left out of the build: members of the first commit's UserApplicationController.4.cs (now UserApplicationController.Settlements.cs) written against a model this program
// doesn't have (types, sets and services no file declares); the built pieces implement what they did
// with the present model. See the README's list of files left out.
using Application.Abstractions;
using Application.CaApplication.ApplicationRoles.Queries.FindRole;
using Application.CaApplication.UserApplications.Commands;
using Application.CaApplication.UserApplications.Queries.IsDelegationEnabled;
using Application.Controllers.Resources;
using Application.Controllers.Services;
using Application.Controllers.ViewModels;
using Application.Core;
using Application.Core.Container;
using Application.Core.Repositories.Notifier;
using Application.Core.Repositories.Settlement;
using Application.Core.Solid.AlgorythmAccepted.Models;
using Application.Core.Solid.Cache;
using Application.Handlers;
using Application.Handlers.Calendar.Models;
using Application.Handlers.EmailModels;
using Application.Hubs;
using Domain;
using Domain.Common;
using Domain.Constants;
using Domain.Enums;
using Domain.Helpers;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace Presentation.Controllers
{
public partial class UserApplicationController
{
    /// <summary>
    /// The application is loaded with its settlements, owner and definition with its parent group;
    /// FirstAsync throws rather than returning 404 for an unknown id.
    /// </summary>
    [Authorize(Policy = "55")]
    [HttpPut("accept/{id}")]
    public async Task<IActionResult> AcceptApplication(int id, [FromBody] ApplicationChangeStatusViewModel model, bool ignoreSignalR = false, bool fromEmail = false)
    {
        var guid = GuidCompanyId;
        var application = await _context.UserApplications
            .Include(x => x.Settlements)
            .Include(x => x.Owner)
            .Include(x => x.Application)
            .ThenInclude(x => x.ParentGroup)
            .Where(a => a.Id == id).FirstAsync();
        
        // A draft moves to Waiting with any acceptor user or role from the body and is saved at
        // once, before the leader lookup reads those fields.
        if(application.Status == ApplicationStatus.Draft)
        {
            if (!string.IsNullOrWhiteSpace(model.AcceptanceUserId))
            {
                application.AcceptanceUserId = model.AcceptanceUserId;
            }

            if (model.AcceptanceRoleId != null)
            {
                application.AcceptanceRoleId = model.AcceptanceRoleId;
            }

            application.Status = ApplicationStatus.Waiting;
            await _context.SaveChangesAsync();
        }

        // Leaders are resolved from the acceptor user or role, possibly just updated above,
        // relative to the owner.
        var leaders = _cache.Find(application.AcceptanceUserId, application.AcceptanceRoleId)
            .GetLeaders(guid, application.OwnerId);


        // base64 stays empty unless PointResponse is given, and it decides below whether the
        // signature is saved again.
        var base64 = string.Empty;
        if (!string.IsNullOrWhiteSpace(model.PointResponse))
        {
            // The signature image is stored under the web root as the application id followed by
            // _signature.jpg.
            base64 = await ServerImageSaver.SaveSignatureAsBase64(
                model.PointResponse,
                env.WebRootPath,
                $"{id}_signature.jpg"
            );

            try
            {
                // If creating the signature file fails, the request returns 500, but a draft
                // status change made above is already saved.
                CorporateFilesService.CreateSignatureFileForApplication(application, model.PointResponse, guid, UserId);
            }
            catch (Exception)
            {
                return StatusCode(StatusCodes.Status500InternalServerError);
            }
        }

        // WaitingSendAgain applications send a different notification from all other statuses.
        if (application.Status == ApplicationStatus.WaitingSendAgain)
        {
            await _repository.Notifier.ApplicationWaitingSendAgain(application, leaders.ToList(), string.Empty, fromEmail, UserId);
        }
        else
        {
            await _repository.Notifier.ApplicationAccepted(application, leaders.ToList(), string.Empty, fromEmail, UserId);
        }

        // Settlements are accepted only when the application uses them, and the same leaders are
        // passed on.
        if (application.UseSettlements)
        {
            await _repository.UserApplication.AcceptSettlements(id, UserId, leaders);
        }

        await _repository.Notifier.ApplicationChangeStatus(application, leaders.ToList());
        // One commit saves the notifier and settlement changes together before the accepted action
        // runs.
        await _repository.Commit();
        
        ActionManager.ApplicationAccepted(application);
        
        if (!ignoreSignalR)
        {
            await SignalRNotifierService.SendUserApplicationLayoutUpdateMessageAsync(_context, application, "SettlementUserApplicationLayout");
        }

        // When a signature was produced, it is sent to be saved again, and cached applications
        // whose ReplacementForIds contain this id are reloaded.
        if (!string.IsNullOrWhiteSpace(model.PointResponse) && !string.IsNullOrWhiteSpace(base64))
        {
            Mediator.Send(new ReSaveSignatureInSubstitutionPointCommand(id, base64), new CancellationToken());
            await _userApplicationCache.LoadByCondition(c => c.ReplacementForIds.Contains(id), _context, true);
        }

        return Ok();
    }


    [Authorize]
    [HttpPost("mail")]
    public async Task<IActionResult> GetTokenType([FromBody] TokenOptions param)
    {
        // An empty token gives 400, an unknown hash 404 and a failed detail lookup 400 with its
        // error.
        if (string.IsNullOrWhiteSpace(param.Token))
        {
            return BadRequest();
        }

        var token = TokenService.GetAcceptanceTokenByHash(param.Token);

        if (token == null)
        {
            return NotFound();
        }

        var userApplication = await TokenService.GetTokenDetails(param.Token, _context, param.Reject, UserId);

        if (userApplication.IsError)
        {
            return BadRequest(userApplication.Error);
        }
        string tokenType;

        // For a rejection the token type name gets a Forbid suffix, so a type named X is returned
        // as XForbid.
        if (param.Reject)
        {
            tokenType = userApplication.Value!.TokenType.ToString() + "Forbid";
        }
        else
        {
            tokenType = userApplication.Value!.TokenType.ToString();
        }

        return Ok(tokenType);
    }


    [Authorize]
    [HttpGet("{id}")]
    public async Task<IActionResult> GetUserApplicationById(int id)
    {
        var companyGuid = GuidCompanyId;

        // AsSplitQuery loads each included collection in its own SQL query, so the many includes
        // do not multiply rows. FirstAsync throws for an unknown id.
        var application = await _context.UserApplications
            .AsSplitQuery()
            .Include(x => x.Owner)
            .Include(x => x.Delegations)
            .Include(x => x.Application)
            .ThenInclude(x => x.Steps)
            .Include(x => x.Application)
            .ThenInclude(x => x.Fields)
            .Include(x => x.Application)
            .ThenInclude(x => x.ParentGroup)
            .Include(x => x.ApplicationFormValues)
            .ThenInclude(x => x.ApplicationFormField)
            .Include(x => x.ApplicationSubstitutionUsers)
            .ThenInclude(x => x.User)
            .Include(x => x.ApplicationFormValues)
            .ThenInclude(x => x.ApplicationFormList)
            .Where(a => a.Id == id).FirstAsync();

        // Among waiting applications of the same definition and company, WaitingSendAgain sorts
        // first and then the oldest by CreatedAt.
        var oldestAccepted = await _context.UserApplications
            .Where(c => c.Application.CompanyId == companyGuid &&
                        c.ApplicationId == application.ApplicationId && (c.Status == ApplicationStatus.Waiting ||
                                                                         c.Status == ApplicationStatus
                                                                             .WaitingForAverageDelegation ||
                                                                         c.Status ==
                                                                         ApplicationStatus.WaitingSendAgain))
            .OrderBy(x => x.Status == ApplicationStatus.WaitingSendAgain ? 1 : 2)
            .ThenBy(c => c.CreatedAt)
            .FirstOrDefaultAsync();

        var act = BuildActions(application);

        // GetService returns null when no checker is registered, and the Check call would then
        // throw NullReferenceException.
        var algorithm = ServiceProvider.GetService<IAcceptedAlgorithmCheckerInterface>();
        var newStepModels = algorithm.Check(new CheckerModel(application));
        var leaders = _cache.Find(application.AcceptanceUserId, application.AcceptanceRoleId)
            .GetLeaders(companyGuid, application.OwnerId);


        // The company cache is loaded before settlements and users are read from it.
        await _cache.LoadCache(GuidCompanyId);
        
        var cacheSettlements = _settlementCache.Where(c => c.ApplicationId == id).ToList();
        var settlements = new List<SettlementResource>(cacheSettlements.Count);

        foreach (var settlement in cacheSettlements)
        {
            var user = _cache.FindUser(settlement.UserId);
            
            // Both times are placed on the settlement's date. An end not after the start moves to
            // the next day, so 22:00 to 06:00 becomes an eight-hour span for the cost.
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
                // The role name is fetched with a separate query for each settlement that has an
                // acceptance role.
                var role = await Mediator.Send(new FindRoleQuery((int)settlement.AcceptanceRoleId));
                
                acceptanceRole = role.Name;
            }
            
            // EmployersCost is the calculated cost times 1.2, so a cost of 100 gives 120.
            settlements.Add(new SettlementResource()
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

        // OldestAccepted is 0 when no waiting application was found and otherwise this
        // application's own Id. Cancel combines rights checks with the HR delegation query for the
        // acceptor and leaders.
        var response = new
        {
            application,
            CanDelegationInformation = DataObjectService.PrepareCanDelegationInformation(application, TypeOfApplication.UserApplication, UserId),
            SoAmI = application.OwnerId == UserId,
            application.IsActive,
            application.IsDeleted,
            SwitchOwnerAccess = true,
            OldestAccepted = oldestAccepted == null ? 0 : application.Id,
            application.Substantiation,
            DeputyAccepted = IsDeputyAccepted(application, application.Application),
            ReadyAcceptedBy = newStepModels.Where(c => c.Type == ApplicationStepType.Accepted).ToList(),
            Steps = newStepModels,
            Cancel = CancelAccess(application, application.Application, UserId, CheckRights("25"), IsAdmin,
                CheckRights("70"),
                await Mediator.Send(new IsHrDelegationEnableQuery(application.AcceptanceUserId!, leaders))),
            ShowEdited = CheckRights("29") && application.Application.CanApplicationEdit,
            application.AllowSignPointResponse,
            TimeReportItems = await DataObjectService.PrepareTimeReportModel(application, _cache, GuidCompanyId),
            Action = act,
            settlements,
            hasApplicationForHr = await _repository.UserApplication.HasApplicationForHr(application.Id)
        };

        return Ok(response);
    }

}
}
