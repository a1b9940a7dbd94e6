/*
 * Rejects any GetWorkTimesToMergeQuery whose Id is zero or negative, reporting the message Invalid
 * WorkTime Id.
 */
using FluentValidation;

namespace Application.CaApplication.WorkTimes.Queries.GetWorkTimesToMerge
{
    public class GetWorkTimesToMergeQueryValidator : AbstractValidator<GetWorkTimesToMergeQuery>
    {
        public GetWorkTimesToMergeQueryValidator()
        {
            RuleFor(x => x.Id).GreaterThan(0).WithMessage(("Invalid WorkTime Id"));
        }
    }
}
