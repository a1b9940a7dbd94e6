/*
 * MediatR query that takes no parameters and answers with a collection of WorkTimeCardReaderBrief
 * items.
 */
using Application.Abstractions;
using MediatR;

namespace Application.CaApplication.WorkTimeScheduleConfigurationCardReaders.Queries.GetWorkTimeCardReaders;

public record GetWorkTimeCardReadersQuery : IRequest<ICollection<WorkTimeCardReaderBrief>>;
