/*
 * Row shape returned by the card reader list query: Id plus reader and project fields, any of
 * which may be null.
 */
namespace Application.CaApplication.WorkTimeScheduleConfigurationCardReaders.Queries.GetWorkTimeCardReaders;

public class WorkTimeCardReaderBrief
{
    public int Id { get; set; }
    public string? CardReaderName { get; init; }
    public string? CardReaderId { get; init; }
    public string? ProjectName { get; init; }
    public int? ProjectId { get; init; }
}
