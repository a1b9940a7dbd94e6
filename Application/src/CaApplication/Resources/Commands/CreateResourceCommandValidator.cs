/*
 * Validates a create-resource command before it is handled. Name and Details must be 3 to 512
 * characters after trimming, and Quantity must be positive. Optional GroupName and
 * UniquePhysicalId get length checks only when supplied. Commands that are not application
 * operations also need an async permission check for the current user's company.
 */
using Application.Abstractions;
using Domain.Abstractions;
using Domain.Enums;
using Domain.ToRemove.ResourceCommands;
using FluentValidation;

namespace Application.CaApplication.Resources.Commands;

public sealed class CreateResourceCommandValidator : AbstractValidator<CreateResourceCommand>
{
	public CreateResourceCommandValidator(
		ICurrentUserService currentUserService, IResourceService resourceService)
	{
		RuleFor(x => x.Name.Trim())
			.Length(3, 512)
			.NotEmpty();
		When(x => !string.IsNullOrWhiteSpace(x.GroupName), () =>
		{
			RuleFor(x => x.GroupName.Trim())
				.Length(1, 128)
				.NotEmpty();
		});

		RuleFor(x => x.Details).NotEmpty()
			.Must(d => d != null && d.Trim().Length is >= 3 and <= 512)
			.WithMessage("'Details' must be between 3 and 512 characters after trimming.");

		RuleFor(x => x.Quantity)
			.GreaterThan(0);

		// Null skips this rule, but a whitespace-only value trims to empty and fails it.
		When(x => x.UniquePhysicalId != null, () =>
		{
			RuleFor(x => x.UniquePhysicalId.Trim())
				.Length(1, 512)
				.NotEmpty();
		});

		RuleFor(x => x)
			.MustAsync(async (_, cancellationToken) =>
			{
				// Passes null as the resource because none exists yet at creation.
				return await resourceService.CanCreateUsingDirectRequestAsync(
					ResourceOperationType.Create, currentUserService.GetCompanyIdOrThrow(), null, cancellationToken);
			})
			.When(x => !x.IsApplicationOperation())
			.WithMessage("You cannot create this resource operation without creating an application");
	}
}
