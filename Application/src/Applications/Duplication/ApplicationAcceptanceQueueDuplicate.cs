/*
 * Init-only record pairing an acceptance type with a short-typed order, compared by value.
 */
using Domain;

namespace Application.Applications.Duplication;

public record ApplicationAcceptanceQueueDuplicate
{
    public ApplicationAcceptanceType Type { get; init; }
    public short Order { get; init; }
}
