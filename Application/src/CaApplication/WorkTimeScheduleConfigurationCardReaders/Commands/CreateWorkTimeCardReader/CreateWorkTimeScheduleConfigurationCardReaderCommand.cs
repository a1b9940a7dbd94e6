/*
 * MediatR request with no result that carries a card reader's name and string id plus a project's
 * name and numeric id.
 */
using MediatR;

namespace Application.CaApplication.WorkTimeScheduleConfigurationCardReaders.Commands.CreateWorkTimeCardReader;

public record CreateWorkTimeScheduleConfigurationCardReaderCommand : IRequest
{
    public string CardReaderName { get; set; } = null!;
    public string CardReaderId { get; set; } = null!;
    public string ProjectName { get; set; } = null!;
    public int ProjectId { get; set; }
}
