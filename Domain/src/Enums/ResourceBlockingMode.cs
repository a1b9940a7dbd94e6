/*
 * Blocking modes with explicit values: AfterApplicationAcceptation 0, AfterApplicationCreation 1.
 */
namespace Domain.Enums;

public enum ResourceBlockingMode
{
    AfterApplicationAcceptation = 0,
    AfterApplicationCreation = 1
}
