/*
 * MediatR request with no result that names one card reader entry by its integer Id.
 */
using MediatR;

namespace Application.CaApplication.WorkTimeScheduleConfigurationCardReaders.Commands.RemoveWorkTimeCardReader;

public record RemoveWorkTimeCardReaderCommand(int Id) : IRequest;
