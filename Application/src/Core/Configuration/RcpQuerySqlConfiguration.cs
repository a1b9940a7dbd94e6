/*
 * Holds a connection string and a SQL string, with ticket logging on by default.
 */
namespace Application.Core.Configuration
{
    public class RcpQuerySqlConfiguration
    {
        public string ConnectionString { get; set; }
        public bool AllowEmptyEntrance { get; set; }
        public string Sql { get; set; }
        public bool EnableTicketLogs { get; set; } = true;
    }
}
