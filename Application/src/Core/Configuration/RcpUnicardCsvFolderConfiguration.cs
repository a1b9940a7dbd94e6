/*
 * Holds folder settings for Unicard CSV files through IWorkTimeFileFormat, including the card id
 * position within a line.
 */
using Application.Core.Models;

namespace Application.Core.Configuration
{
    public class RcpUnicardCsvFolderConfiguration : IWorkTimeFileFormat
    {
        public string Path { get; set; }
        public string AcceptedFileFormats { get; set; }
        public bool AllowEmptyEntrance { get; set; }

        public int UserIdIndexStart { get; set; }
        public int UserIdIndexLength { get; set; }
        public bool EnableTicketLogs { get; set; } = true;

        /// <summary>
        /// By default the card id is 3 characters from index 12, so characters 12–14.
        /// CsvReader.ReadLineUnicard takes a start index and length in this form.
        /// </summary>
        public RcpUnicardCsvFolderConfiguration()
        {
            UserIdIndexStart = 12;
            UserIdIndexLength = 3;
        }
    }
}
