/*
 * Holds a connection string, access points and SQL as strings; AutoClose defaults to false and
 * ticket logging to true.
 */
namespace Application.Core.Configuration
{
    public class RcpUniKDConfiguration_1
    {
        public string ConnectionString { get; set; }
        public string AccessPoints { get; set; }
        public bool AllowEmptyEntrance { get; set; }
        public string Sql { get; set; }
        public bool AutoClose { get; set; }
        public bool EnableTicketLogs { get; set; } = true;
    }
}
