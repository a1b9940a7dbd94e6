/*
 * Creates a resource for the current user's company and returns its new id. The group is found by
 * trimmed name with a LIKE match, and a new one is made only when the name is not blank. The type
 * is found by exact name: a missing type is created from the additional values. An existing type
 * gets its fields replaced unless it is locked and the password check fails, in which case the
 * user gets a warning toast and creation continues with the current fields. The resource is then
 * built, its field visibility restrictions are set, a create event is queued and the changes are
 * saved. A unique-constraint violation maps to 409, and any other error becomes a failure result.
 */
using Application.Abstractions;
using Domain;
using Domain.Common;
using Domain.Enums;
using Domain.Resources;
using Domain.ToRemove.ResourceCommands;
using EntityFramework.Exceptions.Common;
using Microsoft.EntityFrameworkCore;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Application.CaApplication.Resources.Commands;
using Application.CaApplication.Resources.Queries;
using Application.Core.Models;
using Application.Signalr;
using Domain.Dto;
using Domain.Helpers;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Resources.Commands;

public sealed class CreateResourceCommandHandler : ICommandHandler<CreateResourceCommand, int>
{
    private readonly ICurrentUserService _currentUserService;
    private readonly IAppDbContext _context;
    private readonly ILogger<CreateResourceCommandHandler> _logger;
    private readonly IAppHubService _hubService;

    public CreateResourceCommandHandler(ICurrentUserService currentUserService, IAppDbContext context,
        ILogger<CreateResourceCommandHandler> logger, IAppHubService hubService)
    {
        _currentUserService = currentUserService;
        _context = context;
        _logger = logger;
        _hubService = hubService;
    }

    public async Task<Result<int>> Handle(CreateResourceCommand command, CancellationToken cancellationToken)
    {
        try
        {
            var companyId = _currentUserService.GetCompanyIdOrThrow();
            var userId = _currentUserService.UserId;

            // A null group name stays null, so the group lookup and creation below both yield no
            // group.
            var trimmedGroupName = command.GroupName?.Trim();
            // The trimmed name is used as a LIKE pattern, so % or _ in it act as wildcards. A
            // newly created group is not added to the context here; it is reached through the
            // type's Group assignment further down.
            var resourceGroup =
                await _context.ResourceGroups.FirstOrDefaultAsync(x =>
                    x.CompanyId == companyId && EF.Functions.Like(x.Name, trimmedGroupName), cancellationToken) ??
                (!string.IsNullOrWhiteSpace(trimmedGroupName) ? ResourceGroup.Create(trimmedGroupName, companyId) : null);

            var resourceType =
                await _context.ResourceTypes.Include(x => x.AdditionalResourceFields).FirstOrDefaultAsync(
                    x => x.CompanyId == companyId && x.Name == command.Name, cancellationToken);

            if (resourceType is null)
            {
                resourceType = ResourceType.Create(command.Name,
                    companyId,
                    command.AdditionalValues);
                _context.ResourceTypes.Add(resourceType);
            }
            else
            {
                // Examples: unlocked gives setFields false but still updates the fields; locked
                // with a passing password sets them; locked with a failing password goes to the
                // toast.
                bool setFields = resourceType.Locked && resourceType.CheckLockPass(command.Password);
                if (!resourceType.Locked || setFields)
                {
                    resourceType.SetFields(command.AdditionalValues);
                }
                else
                {
                    // The toast only warns the user; creation still continues with the type's
                    // existing fields.
                    await _hubService.SendToastAsync(new ToastNotificationTargeted
                    {
                        TranslationKey = StaticTranslations.ToastKeys.ResourceWrongPasswordPassed,
                        Type = ToastNotificationType.Warning,
                        Recipients = [userId],
                        CompanyId = companyId
                    }, cancellationToken: cancellationToken);
                }
            }

            // This runs for new and existing types alike, so a blank group name clears an existing
            // type's group to null.
            resourceType.Group = resourceGroup;

            var resource = Resource.Create(resourceType, userId, companyId, command.Details,
                command.Quantity, command.UniquePhysicalId, command.Irreclaimable, command.AllowAddingNewResources,
                command.Supplier, command.PurchaseDate, command.PurchaseDocumentNumber, command.InitialValue,
                command.AmortizationMethod, command.AnnualAmortizationRate, command.NetBookValue,
                command.TechnicalCondition, command.EstimatedEndOfUse, command.AdditionalValues);

            // The arguments come in pairs, one for each restricted field: whether the owner may
            // see the field, and the role permitted to see it.
            resource.SetPredefinedRestrictions(
                command.ShowSupplierToOwner, command.SupplierPermittedRoleId,
                command.ShowPurchaseDateToOwner, command.PurchaseDatePermittedRoleId,
                command.ShowPurchaseDocumentNumberToOwner, command.PurchaseDocumentNumberPermittedRoleId,
                command.ShowInitialValueToOwner, command.InitialValuePermittedRoleId,
                command.ShowAmortizationMethodToOwner, command.AmortizationMethodPermittedRoleId,
                command.ShowAnnualAmortizationRateToOwner, command.AnnualAmortizationRatePermittedRoleId,
                command.ShowNetBookValueToOwner, command.NetBookValuePermittedRoleId,
                command.ShowTechnicalConditionToOwner, command.TechnicalConditionPermittedRoleId,
                command.ShowEstimatedEndOfUseToOwner, command.EstimatedEndOfUsePermittedRoleId);

            _context.Resources.Add(resource);

            try
            {
                // The event is queued on the entity before SaveChangesAsync, so it belongs to the
                // same save.
                resource.AddDomainEvent(new ResourceChangedEvent(ResourceOperationType.Create, resource));

                await _context.SaveChangesAsync(cancellationToken);
            }
            catch (Exception e)
            {
                // Every unique violation raised on save is reported as a duplicate physical id
                // with 409 Conflict.
                if (e is UniqueConstraintException)
                {
                    return Result<int>.Failure(["Unique physical id already exists"], HttpStatusCode.Conflict);
                }

                // Other save errors are returned here with the message only, so the outer catch
                // does not log them.
                return Result<int>.Failure([e.Message]);
            }

            // The Id is read after the save, once the database has assigned it.
            return Result<int>.Success(resource.Id);
        }
        catch (Exception e)
        {
            // This catch covers the company id lookup, both queries, the toast and entity
            // creation.
            _logger.LogError(e, e.Message);
            return Result<int>.Failure([e.Message]);
        }
    }
}
