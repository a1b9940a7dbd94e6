/*
 * FluentValidation rules that reject merge requests whose source or destination id is zero or
 * negative, before any lookup happens.
 */
using FluentValidation;

namespace Application.CaApplication.WorkTimes.Commands.MergeWorkTime;

public class MergeWorkTimeCommandValidator : AbstractValidator<MergeWorkTimeCommand>
{
    public MergeWorkTimeCommandValidator()
    {
        RuleFor(x => x.Src)
                        .GreaterThan(0).WithMessage("Invalid src id."); 
        
        RuleFor(x => x.Dest)
                        .GreaterThan(0).WithMessage("Invalid dest id.");        
    }
}
