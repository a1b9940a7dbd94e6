/*
 * Holds folder-source settings for IWorkTimeFileFormat, including where the card id sits in each
 * line.
 */
using Application.Core.Models;

namespace Application.Core.Configuration
{
    public class RcpSmartTimeFolderConfiguration : IWorkTimeFileFormat
    {
        public string Path { get; set; }
        public string AcceptedFileFormats { get; set; }
        public bool AllowEmptyEntrance { get; set; }

        public int UserIdIndexStart { get; set; }
        public int UserIdIndexLength { get; set; }
        public bool EnableTicketLogs { get; set; } = true;

        /// <summary>
        /// By default the card id is 7 characters starting at index 3, so characters 3–9.
        /// </summary>
        public RcpSmartTimeFolderConfiguration()
        {
            UserIdIndexStart = 3;
            UserIdIndexLength = 7;
        }
    }
}
