/*
 * Holds a connection string with two flags; ticket logging defaults to on, empty entrance to off.
 */
namespace Application.Core.Configuration
{
    public class RcpProtegeConfiguration
    {
        public string ConnectionString { get; set; }
        public bool AllowEmptyEntrance { get; set; }
        public bool EnableTicketLogs { get; set; } = true;
    }
}
