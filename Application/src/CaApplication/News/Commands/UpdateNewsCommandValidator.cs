/*
 * Rejects update commands whose ID is not positive or whose model fails the shared rules attached
 * by ApplyCommonRules.
 */
using Application.CaDomain.Common.Validators;
using FluentValidation;

namespace Application.CaApplication.News.Commands
{
    public sealed class UpdateNewsCommandValidator : AbstractValidator<UpdateNewsCommand>
    {
        public UpdateNewsCommandValidator()
        {
            RuleFor(command => command.Id)
                .GreaterThan(0);

            RuleFor(command => command.Model)
                .ApplyCommonRules();
        }
    }
}
