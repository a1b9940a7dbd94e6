/*
 * Holds file-source settings for IWorkTimeFileFormat: folder path and accepted formats, with
 * ticket logging defaulting to on.
 */
using Application.Core.Models;

namespace Application.Core.Configuration;

public class RcpRegitechFormatConfiguration : IWorkTimeFileFormat
{
    public string Path { get; set; }
    public string AcceptedFileFormats { get; set; }
    public bool AllowEmptyEntrance { get; set; }
    public bool EnableTicketLogs { get; set; } = true;
}
