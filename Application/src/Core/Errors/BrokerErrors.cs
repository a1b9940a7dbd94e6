/*
 * Holds one shared error message for features that need unavailable external services.
 */
namespace Application.Core.Errors;

public static class BrokerErrors
{
    public const string ExternalServicesUnavailable = "This feature does not work without a connection to hr-services.example services. It requires external services.";
}
