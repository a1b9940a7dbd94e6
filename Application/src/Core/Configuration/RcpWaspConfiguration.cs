/*
 * Holds a connection string with two flags; ticket logging defaults to on.
 */
namespace Application.Core.Configuration
{
    public class RcpWaspConfiguration
    {
        public string ConnectionString { get; set; }
        public bool AllowEmptyEntrance { get; set; }
        public bool EnableTicketLogs { get; set; } = true;
    }
}
