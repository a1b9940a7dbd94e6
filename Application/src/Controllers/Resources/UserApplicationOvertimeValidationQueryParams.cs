/*
 * Query parameters for checking a user's overtime over a time range. The validator requires Start
 * and End and demands End be strictly later than Start. UserId is optional.
 */
using FluentValidation;
using Domain.Common;
using Domain.Enums;
using Domain.UserApplications;

namespace Application.Controllers.Resources;

public sealed class UserApplicationOvertimeValidationQueryParams
{
    public string? UserId { get; set; }
    public UnixTimestamp? Start { get; set; }
    public UnixTimestamp? End { get; set; }
}

public sealed class UserApplicationOvertimeValidationQueryParamsValidator :
    AbstractValidator<UserApplicationOvertimeValidationQueryParams>
{
    public UserApplicationOvertimeValidationQueryParamsValidator()
    {
        RuleFor(x => x.Start)
            .NotNull()
            .WithMessage("Start milliseconds is required");

        // The comparison is strict: Start 1000 with End 1000 fails with the second message.
        RuleFor(x => x.End)
            .NotNull()
            .WithMessage("End milliseconds is required")
            .GreaterThan(x => x.Start)
            .WithMessage("End milliseconds must be greater than start milliseconds");
    }
}
