/*
 * Validates a copy-schedules command by requiring a source id, target ids and dates, and by
 * rejecting any command whose source id also appears among the targets.
 */
using FluentValidation;

namespace Application.CaApplication.PatternPeriods.Commands
{
    public sealed class CopySchedulesCommandValidator : AbstractValidator<CopySchedulesCommand>
    {
        public CopySchedulesCommandValidator()
        {
            RuleFor(x => x.CopyFromId).NotEmpty();
            RuleFor(x => x.CopyToIds).NotEmpty();
            RuleFor(x => x.Dates).NotEmpty();

            // The lambda receives the whole command, so it can compare CopyFromId against the
            // sibling CopyToIds collection.
            RuleFor(x => x.CopyFromId).Must((model, x) => !model.CopyToIds.Contains(x)).WithMessage("CopyToIds cannot contain CopyFromId");
        }
    }
}
