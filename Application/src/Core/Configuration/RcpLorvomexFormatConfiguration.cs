using Application.Core.Models;

namespace Application.Core.Configuration
{
    /// <summary>
    /// Lorvomex file settings. By default the card ID is the 3 characters starting at index 12 of
    /// each line.
    /// </summary>
    public class RcpLorvomexFormatConfiguration : IWorkTimeFileFormat
    {
        public string Path { get; set; }
        public bool AllowEmptyEntrance { get; set; }

        public int UserIdIndexStart { get; set; }
        public int UserIdIndexLength { get; set; }
        public string AcceptedFileFormats { get; set; }
        public bool EnableTicketLogs { get; set; } = true;

        public RcpLorvomexFormatConfiguration()
        {
            UserIdIndexStart = 12;
            UserIdIndexLength = 3;
        }
    }
}
