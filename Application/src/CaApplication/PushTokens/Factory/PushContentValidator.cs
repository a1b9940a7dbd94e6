/*
 * Checks push message content before dispatch. Type and Action must be non-empty and at most 128
 * characters, while Title, Body and DeepLink are length-checked only when they have text. The Data
 * dictionary is bounded both in its number of entries and in the size of each entry.
 */
using Application.CaApplication.Notifications.Dto;
using FluentValidation;

namespace Application.CaApplication.PushTokens.Factory
{
    public sealed class PushContentValidator : AbstractValidator<PushContent>
    {
        public PushContentValidator()
        {
            RuleFor(x => x.Type).NotEmpty().MaximumLength(128);
            RuleFor(x => x.Action).NotEmpty().MaximumLength(128);

            // Title/Body may be left blank by design
            RuleFor(x => x.Title).MaximumLength(200).When(x => !string.IsNullOrEmpty(x.Title));
            RuleFor(x => x.Body).MaximumLength(1000).When(x => !string.IsNullOrEmpty(x.Body));

            // Optional in-app nav
            RuleFor(x => x.DeepLink).MaximumLength(2048).When(x => !string.IsNullOrEmpty(x.DeepLink));

            // Data bag sanity (up to 50 entries, 2048 chars per value)
            RuleFor(x => x.Data).NotNull();
            RuleFor(x => x.Data.Count).LessThanOrEqualTo(50).WithMessage("Data dictionary too large.");
            // Each Data entry is checked on its own, so one over-long value fails only that entry,
            // and a null value is rejected by NotNull.
            RuleForEach(x => x.Data).ChildRules(kv =>
            {
                kv.RuleFor(x => x.Key).NotEmpty().MaximumLength(128);
                kv.RuleFor(x => x.Value).NotNull().MaximumLength(2048);
            });
        }
    }
}
