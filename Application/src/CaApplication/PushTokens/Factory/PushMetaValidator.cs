/*
 * Checks push metadata: Visibility and Importance must be defined enum values, and CollapseKey and
 * CorrelationId may not exceed 128 characters when present.
 */
using FluentValidation;

namespace Application.CaApplication.PushTokens.Factory
{
    public sealed class PushMetaValidator : AbstractValidator<Notifications.Dto.PushMeta>
    {
        public PushMetaValidator()
        {
            RuleFor(x => x.Visibility).IsInEnum();
            RuleFor(x => x.Importance).IsInEnum();

            RuleFor(x => x.CollapseKey).MaximumLength(128).When(x => !string.IsNullOrEmpty(x.CollapseKey));
            RuleFor(x => x.CorrelationId).MaximumLength(128).When(x => !string.IsNullOrEmpty(x.CorrelationId));
        }
    }
}
