/*
 * Contract for starting a push envelope builder from a type and an action.
 */
namespace Application.CaApplication.PushTokens.Factory
{
    public interface IPushEnvelopeFactory
    {
        public PushEnvelopeBuilder Create(string type, string action);
    }
}
