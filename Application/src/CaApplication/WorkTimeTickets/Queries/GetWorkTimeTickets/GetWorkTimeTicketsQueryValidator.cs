/*
 * Rejects queries whose StartDate cannot be read as yyyy-MM-dd, so the handler receives a
 * parseable date.
 */
using Domain.Helpers;
using FluentValidation;

namespace Application.CaApplication.WorkTimeTickets.Queries.GetWorkTimeTickets;

public class GetWorkTimeTicketsQueryValidator : AbstractValidator<GetWorkTimeTicketsQuery>
{
    public GetWorkTimeTicketsQueryValidator()
    {
        RuleFor(x => x.StartDate)
            .Must(BeAValidDate)
            .WithMessage("Invalid start date");
    }

    /// <summary>
    /// Valid means the same parse the handler uses gives a non-null result.
    /// </summary>
    private bool BeAValidDate(string value)
    {
        return value.ToDateTime("yyyy-MM-dd") != null;
    }
}
