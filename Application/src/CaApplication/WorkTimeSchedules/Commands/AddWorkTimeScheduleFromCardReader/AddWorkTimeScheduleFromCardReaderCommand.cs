/*
 * Carries one card-reader event as a MediatR request with no response, holding user, reader,
 * optional day and work-time id, and two flags.
 */
using MediatR;

namespace Application.CaApplication.WorkTimeSchedules.Commands.AddWorkTimeScheduleFromCardReader;

public record AddWorkTimeScheduleFromCardReaderCommand : IRequest
{
   public int? WorkTimeId { get; set; }
   public string UserId { get; set; }
   public DateTime? Day { get; set; }
   public bool Exit { get; set; }
   public string ReaderId { get; set; }
   public string ReaderName { get; set; }
   public bool AutoClose { get; set; }
}
