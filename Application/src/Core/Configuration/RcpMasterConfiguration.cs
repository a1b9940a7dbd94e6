/*
 * Holds a database connection string plus two flags, both false unless configured.
 */
namespace Application.Core.Configuration
{
    public class RcpMasterConfiguration
    {
        public string ConnectionString { get; set; }
        public bool AllowEmptyEntrance { get; set; }
        public bool EnableTicketLogs { get; set; }
    }
}
