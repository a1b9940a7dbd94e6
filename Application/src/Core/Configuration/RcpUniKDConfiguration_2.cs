/*
 * Has the same members and defaults as RcpUniKDConfiguration_1: AutoClose off and ticket logging
 * on.
 */
namespace Application.Core.Configuration
{
    public class RcpUniKDConfiguration_2
    {
        public string ConnectionString { get; set; }
        public string AccessPoints { get; set; }
        public bool AllowEmptyEntrance { get; set; }
        public string Sql { get; set; }
        public bool AutoClose { get; set; }
        public bool EnableTicketLogs { get; set; } = true;
    }
}
