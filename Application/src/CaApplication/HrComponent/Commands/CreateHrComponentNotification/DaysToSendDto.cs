/*
 * Pairs an integer value with a DaysValueType, as an immutable record.
 */
namespace Application.CaApplication.HrComponent.Commands.CreateHrComponentNotification;

public record DaysToSendDto(int Value, Domain.Enums.DaysValueType Type);
