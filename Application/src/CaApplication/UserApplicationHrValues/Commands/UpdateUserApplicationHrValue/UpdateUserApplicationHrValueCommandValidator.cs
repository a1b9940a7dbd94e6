/*
 * Requires the update command's UserApplicationId to be positive; Values gets no rule here, and an
 * empty list makes the handler return early.
 */
using Domain.Common;
using FluentValidation;

namespace Application.CaApplication.UserApplicationHrValues.Commands.UpdateUserApplicationHrValue
{
    public class UpdateUserApplicationHrValueCommandValidator : AbstractValidator<UpdateUserApplicationHrValueCommand>
    {
        public UpdateUserApplicationHrValueCommandValidator()
        {
            RuleFor(x => x.UserApplicationId).GreaterThan(0);
        }
    }
}
