/*
 * Rules for the balance-update command. Only UserApplicationId is checked, and NotEmpty rejects
 * null, default or empty values with the given message.
 */
using FluentValidation;

namespace Application.CaApplication.UserApplications.Commands.UserApplicationUpdateBalance
{
    public class UserApplicationUpdateBalanceCommandValidator : AbstractValidator<UserApplicationUpdateBalanceCommand>
    {
        public UserApplicationUpdateBalanceCommandValidator()
        {
            RuleFor(x => x.UserApplicationId).NotEmpty().WithMessage("UserApplicationId is required");
        }
    }
}
