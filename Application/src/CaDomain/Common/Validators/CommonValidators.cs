/*
 * Adds one shared set of FluentValidation rules for a NewsResource-typed property, applied as
 * child rules on that property. It checks required text and enum ranges, and it requires each
 * publish date and time to be given together. It also requires the start moment to come before the
 * end moment. Personalization entries must be unique per user and carry bounded, well-formed
 * fields.
 */
using Application.CaWebAPI.Resources;
using Domain.Enums;
using FluentValidation;

namespace Application.CaDomain.Common.Validators;

public static class CommonValidators
{
    /// <summary>
    /// Extends the initial rule builder, so the caller invokes it directly after RuleFor on a
    /// NewsResource property, and failures are reported under that property's path.
    /// </summary>
    public static void ApplyCommonRules<T>(this IRuleBuilderInitial<T, NewsResource> ruleBuilder)
    {
        ruleBuilder
            .ChildRules(model =>
            {
                model.RuleFor(x => x.Content)
                    .NotEmpty().WithMessage("Content must not be empty.");
                model.RuleFor(x => x.Title)
                    .NotEmpty().WithMessage("Title must not be empty.");

                model.RuleFor(x => x.Type)
                    .IsInEnum().WithMessage("Type must be a valid enum value.");
                model.RuleFor(x => x.Priority)
                    .IsInEnum().WithMessage("Priority must be a valid enum value.");


                // These four When blocks enforce pairing in both directions: a date without its
                // time fails, and so does a time without its date, so each bound is either fully
                // set or fully absent.
                model.When(c => c.PublishedAtDate is not null, () =>
                    {
                        model.RuleFor(c => c.PublishedAtTime)
                            .NotNull().WithMessage("PublishedAtTime must not be empty when PublishedAtDate has value");
                    });
                model.When(c => c.PublishedToDate is not null, () =>
                    {
                        model.RuleFor(c => c.PublishedToTime)
                            .NotNull().WithMessage("PublishedToTime must not be empty when PublishedToDate has value");
                    });
                model.When(c => c.PublishedAtTime is not null, () =>
                    {
                        model.RuleFor(c => c.PublishedAtDate)
                            .NotNull().WithMessage("PublishedAtDate must not be empty when PublishedAtTime has value");
                    });
                model.When(c => c.PublishedToTime is not null, () =>
                    {
                        model.RuleFor(c => c.PublishedToDate)
                            .NotNull().WithMessage("PublishedToDate must not be empty when PublishedToTime has value");
                    });
                // Ordering is compared only when both bounds are complete; a half-given bound is
                // reported by the pairing rules above instead.
                model.When(
                        c => c.PublishedAtDate is not null && c.PublishedAtTime is not null &&
                             c.PublishedToDate is not null && c.PublishedToTime is not null, () =>
                        {
                            // Each DateOnly is merged with its TimeOnly into a DateTime; LessThan
                            // is strict, so a start of 10:00 and an end of 10:00 on the same day
                            // fail.
                            model.RuleFor(c => c.PublishedAtDate!.Value.ToDateTime(c.PublishedAtTime!.Value))
                                .LessThan(c => c.PublishedToDate!.Value.ToDateTime(c.PublishedToTime!.Value))
                                .WithMessage(
                                    "PublishedAt params must be less than PublishedTo when all four parameters are provided.");
                        });

                // Compares the count of distinct non-blank user ids with the count of all
                // non-blank ones, using case-sensitive ordinal comparison. For example, ids "a",
                // "a" and " " give 1 against 2 and fail, while "a" and "A" pass. Blank ids are
                // left to the NotEmpty rule below, and a null list passes.
                model.RuleFor(c => c.Personalizations)
                    .Must(personalizations =>
                        personalizations == null ||
                        personalizations
                            .Select(item => item.UserId)
                            .Where(id => !string.IsNullOrWhiteSpace(id))
                            .Distinct(StringComparer.Ordinal)
                            .Count() == personalizations.Count(item => !string.IsNullOrWhiteSpace(item.UserId)))
                    .WithMessage("Duplicate personalization users are not allowed.");

                model.RuleForEach(c => c.Personalizations).ChildRules(personalization =>
                {
                    personalization.RuleFor(item => item.UserId)
                        .NotEmpty().WithMessage("Personalization user id is required.");
                    // Optional text fields are checked only when non-blank, so empty or whitespace
                    // values skip both the length and format rules.
                    personalization.RuleFor(item => item.Link)
                        .MaximumLength(2048)
                        .WithMessage("Personalization link must not exceed 2048 characters.")
                        .When(item => !string.IsNullOrWhiteSpace(item.Link));
                    // Only absolute URIs with an http or https scheme pass, so a relative path or
                    // an ftp address fails. This rule is separate from the length rule, so an
                    // overlong invalid link gets both messages.
                    personalization.RuleFor(item => item.Link)
                        .Must(link => Uri.TryCreate(link, UriKind.Absolute, out var uri) &&
                                      (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                        .WithMessage("Personalization link must be a valid http/https URL.")
                        .When(item => !string.IsNullOrWhiteSpace(item.Link));
                    personalization.RuleFor(item => item.LinkTitle)
                        .MaximumLength(512)
                        .WithMessage("Personalization link title must not exceed 512 characters.")
                        .When(item => !string.IsNullOrWhiteSpace(item.LinkTitle));
                    personalization.RuleFor(item => item.Message)
                        .MaximumLength(4000)
                        .WithMessage("Personalization message must not exceed 4000 characters.")
                        .When(item => !string.IsNullOrWhiteSpace(item.Message));
                    personalization.RuleFor(item => item.PostTitle)
                        .MaximumLength(512)
                        .WithMessage("Personalization post title must not exceed 512 characters.")
                        .When(item => !string.IsNullOrWhiteSpace(item.PostTitle));
                });
            });
    }
}
