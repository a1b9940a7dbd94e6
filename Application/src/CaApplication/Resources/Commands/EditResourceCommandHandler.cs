/*
 * Edits an existing resource of the current user's company inside a RepeatableRead transaction.
 * The handler loads the resource with its type, type fields, group and extra field values, and
 * checks direct-request permission for non-application edits. It then reassigns the type's group
 * and updates the type's fields only when the type is unlocked or the password matches. Next it
 * applies the edit and visibility restrictions, raises a change event, saves and commits.
 * Validation failures are rethrown after rollback. Other exceptions become a 500 failure result.
 */
using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using Application.Core.Models;
using Application.Signalr;
using Domain;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using Domain.Resources;
using Domain.TempAbstractions.Messaging;
using Domain.ToRemove.ResourceCommands;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.Extensions.Logging;
using System.Runtime.ExceptionServices;
using System.Transactions;

namespace Application.CaApplication.Resources.Commands;

public sealed class EditResourceCommandHandler(
	IResourceService resourceService, IAppDbContext context,
	ICurrentUserService currentUserService, ILogger<EditResourceCommandHandler> logger,
	IAppHubService hubService)
	: ICommandHandler<EditResourceCommand>
{
	public async Task<Result> Handle(EditResourceCommand command, CancellationToken cancellationToken)
	{
		var companyId = currentUserService.GetCompanyIdOrThrow();
		var loggedInUserId = currentUserService.UserId;
		IDbContextTransaction? transaction = null;

		Result toReturn;

		// The transaction is opened before the read so that the loaded row cannot change under
		// concurrent edits until commit.
		transaction = await context.Database.BeginTransactionAsync(System.Data.IsolationLevel.RepeatableRead, cancellationToken);
		try
		{
			{
				var resource = await context.Resources
					.Include(x => x.Type)
						.ThenInclude(x => x.AdditionalResourceFields)
					.Include(x => x.Type)
						.ThenInclude(x => x.Group)
					.Include(x => x.AdditionalResourceFieldValues)
					.FirstOrDefaultAsync(x => x.CompanyId == companyId && x.Id == command.Id, cancellationToken);

				// Returning here leaves the transaction uncommitted, and the finally block
				// disposes it.
				if (resource is null)
				{
					toReturn = Result.Failure(new List<string>() { "Resource not found" });
					return toReturn;
				}

				if (!command.IsApplicationOperation() && !await resourceService.CanCreateUsingDirectRequestAsync(
					ResourceOperationType.Edit, companyId, resource, cancellationToken))
				{
					// Thrown rather than returned so the catch block rolls back and rethrows it to
					// the caller.
					throw new ValidationException([new(null, "You cannot create this resource operation without creating an application")]);
				}

				var resourceType = resource.Type;

				var trimmedGroupName = command.GroupName?.Trim();
				await AssignResourceGroup(companyId, resourceType, trimmedGroupName, cancellationToken);

				// The password is checked only for a locked type; an unlocked type never consults
				// it.
				var isLockPassCorrect = resourceType.Locked && resourceType.CheckLockPass(command.Password);

				// A wrong password does not abort the edit: the warning toast goes to the calling
				// user, and the resource edit below still runs with the same AdditionalValues.
				if (!resourceType.Locked || isLockPassCorrect) resourceType.SetFields(command.AdditionalValues);
				else
				{
					await hubService.SendToastAsync(new ToastNotificationTargeted
					{
						CompanyId = companyId,
						Recipients = [loggedInUserId],
						Type = ToastNotificationType.Warning,
						TranslationKey = StaticTranslations.ToastKeys.ResourceWrongPasswordPassed
					}, cancellationToken);
				}

				resource.EditResource(command.Details, command.Supplier, command.PurchaseDate, command.PurchaseDocumentNumber,
					command.InitialValue, command.AmortizationMethod, command.AnnualAmortizationRate, command.NetBookValue,
					command.EstimatedEndOfUse, command.TechnicalCondition, command.AdditionalValues);

				resource.SetPredefinedRestrictions(command.ShowSupplierToOwner, command.SupplierPermittedRoleId,
					command.ShowPurchaseDateToOwner, command.PurchaseDatePermittedRoleId,
					command.ShowPurchaseDocumentNumberToOwner, command.PurchaseDocumentNumberPermittedRoleId,
					command.ShowInitialValueToOwner, command.InitialValuePermittedRoleId,
					command.ShowAmortizationMethodToOwner, command.AmortizationMethodPermittedRoleId,
					command.ShowAnnualAmortizationRateToOwner, command.AnnualAmortizationRatePermittedRoleId,
					command.ShowNetBookValueToOwner, command.NetBookValuePermittedRoleId,
					command.ShowTechnicalConditionToOwner, command.TechnicalConditionPermittedRoleId,
					command.ShowEstimatedEndOfUseToOwner, command.EstimatedEndOfUsePermittedRoleId);

				resource.AddDomainEvent(new ResourceChangedEvent(ResourceOperationType.Edit, resource));

				// Changes, including a newly created group, are saved before commit; both must
				// succeed or the catch rolls back.
				await context.SaveChangesAsync(cancellationToken);
				await transaction.CommitAsync(cancellationToken);
				toReturn = Result.Success();
			}
		}
		catch (Exception ex)
		{
			await transaction.RollbackAsync(cancellationToken);
			logger.LogError(ex, ex.Message);
			// Any non-validation error, including a failed save or commit, is reported as a
			// failure result instead of propagating.
			if (ex is ValidationException) throw;
			else toReturn = Result.Failure([ex.Message], System.Net.HttpStatusCode.InternalServerError);
		}
		finally
		{
			// Disposal runs on every path, including the not-found early return.
			if (transaction != null) await transaction.DisposeAsync();
		}

		return toReturn;
	}

	/// <summary>
	/// The group name is matched against the current group case-insensitively, then looked up by
	/// name within the company. A new group is created only when no match is found. An empty name
	/// clears the group.
	/// </summary>
	private async Task AssignResourceGroup(Guid companyId, ResourceType resourceType, string trimmedGroupName, CancellationToken cancellationToken)
	{
		if (string.IsNullOrEmpty(trimmedGroupName))
		{
			resourceType.Group = null;
			return;
		}

		// Example: current group "Laptops" and name "laptops" compare equal, so nothing changes; a
		// type with no group compares as "".
		if ((resourceType.Group?.Name ?? "").Equals(trimmedGroupName, StringComparison.InvariantCultureIgnoreCase)) return;

		// Searches only groups of this company, so a same-named group of another company is not
		// reused.
		var group = await context.ResourceGroups.FirstOrDefaultAsync(x =>
			x.CompanyId == companyId && EF.Functions.Like(x.Name, trimmedGroupName), cancellationToken)
			?? (!string.IsNullOrWhiteSpace(trimmedGroupName) ? ResourceGroup.Create(trimmedGroupName, companyId) : null);
		resourceType.Group = group;
	}
}
