/*
 * Validates a whole dispatch envelope: its id, version and creation time, a non-empty list of
 * distinct, non-empty tokens, and content checked by PushContentValidator. An expiry, when one is
 * set, must fall after the creation time.
 */
using Application.CaApplication.Notifications.Dto;
using FluentValidation;
using System.Collections.Generic;

namespace Application.CaApplication.PushTokens.Factory
{
    public class PushDispatchEnvelopeValidator : AbstractValidator<PushDispatchEnvelope>
    {
        public PushDispatchEnvelopeValidator()
        {
            RuleFor(x => x.PushMessageId).NotEmpty();
            RuleFor(x => x.Version).GreaterThan(0);
            RuleFor(x => x.CreatedAtUtc).NotEmpty();

            RuleFor(x => x.Tokens)
                .NotNull()
                .Must(t => t.Count > 0).WithMessage("At least one token is required.")
                .Must(AllUnique).WithMessage("Tokens must be unique.");

            RuleForEach(x => x.Tokens).ChildRules(t =>
            {
                t.RuleFor(x => x).NotEmpty().MaximumLength(4096);
            });

            RuleFor(x => x.Content).NotNull().SetValidator(new PushContentValidator());

            // The expiry rule runs only when ExpiresAtUtc has a value, so an envelope without
            // expiry passes and .Value is never read on null.
            When(x => x.ExpiresAtUtc.HasValue, () =>
            {
                RuleFor(x => x.ExpiresAtUtc.Value)
                    .Must((env, exp) => exp > env.CreatedAtUtc)
                    .WithMessage("ExpiresAtUtc must be greater than CreatedAtUtc.");
            });
        }

        /// <summary>
        /// Duplicates shrink the set: for ["a","b","a"] the set holds 2 against 3 tokens, so the
        /// check fails; the default string comparer is case-sensitive, so "a" and "A" both pass.
        /// </summary>
        private static bool AllUnique(IReadOnlyList<string> tokens)
        {
            var set = new HashSet<string>(tokens);
            return set.Count == tokens.Count;
        }
    }
}
