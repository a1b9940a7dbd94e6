/*
 * Builds the message from every validation error joined by "; ", so errors "A" and "B" give "Push
 * envelope is not valid: A; B".
 */
using FluentValidation.Results;

namespace Application.CaApplication.PushTokens.Factory
{
    public sealed partial class PushEnvelopeValidationException
    {
        public PushEnvelopeValidationException(ValidationResult result)
            : base("Push envelope is not valid: " + string.Join("; ", result.Errors.Select(e => e.ErrorMessage)))
        {
            Result = result;
        }
    }
}
