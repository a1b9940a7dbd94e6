/*
 * Holds a connection string and two flags, both false unless configured.
 */
namespace Application.Core.Configuration;

public class RcpSkalmexConfiguration
{
    public string ConnectionString { get; set; }
    public bool AllowEmptyEntrance { get; set; }
    public bool EnableTicketLogs { get; set; }
}
