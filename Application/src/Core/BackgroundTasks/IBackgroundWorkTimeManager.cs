/*
 * Starts work-time imports for a company, with one method per source kind. Database sources take a
 * connection string, some also take raw sql text, and most take an optional configurationId. File
 * sources take a path and accepted file formats, and several also take a userIdIndexStart and
 * userIdIndexLength pair. Every method except Run takes allowEmptyEntrance, and all except Run and
 * the REST method take enableTicketLogs.
 */
using System.Threading.Tasks;
using Domain.Enums;

namespace Application.Core.BackgroundTasks;

public interface IBackgroundWorkTimeManager
{
    Task Run(Guid companyId);
    Task RunWaspRcp(Guid companyId, string connectionString, bool allowEmptyEntrance, bool enableTicketLogs, int? configurationId = null);
    Task RunProtegeRcp(Guid companyId, string connectionString, bool allowEmptyEntrance, bool enableTicketLogs, int? configurationId = null);
    Task RunUnicardCsv(Guid companyId, string path, int userIdIndexStart, int userIdIndexLength, string acceptedFileFormats, bool allowEmptyEntrance, bool enableTicketLogs);
    Task RunLorvomexFormat(Guid companyId, string path, int userIdIndexStart, int userIdIndexLength, string acceptedFileFormats, bool allowEmptyEntrance, bool enableTicketLogs);
    Task RunRegitech(Guid companyId, string path, string acceptedFileFormats, bool allowEmptyEntrance, bool enableTicketLogs);
    Task RunUnicardSQLRcp(Guid companyId, string sql, string connectionString, bool allowEmptyEntrance, bool enableTicketLogs, int? configurationId = null);
    Task RunSkalmexSQLRcp(Guid companyId, string connectionString, bool allowEmptyEntrance, bool enableTicketLogs, int? configurationId = null);
    Task RunRcpMasterSQLRcp(Guid companyId, string connectionString, bool allowEmptyEntrance, bool enableTicketLogs, int? configurationId = null);
    Task RunRTAMSSqlRcp(Guid companyId, string connectionString, bool allowEmptyEntrance, bool enableTicketLogs, int? configurationId = null);
    Task RunSmartTimeTxt(Guid companyId, string path, int userIdIndexStart, int userIdIndexLength, string acceptedFileFormats, bool allowEmptyEntrance, bool enableTicketLogs);
    /// <summary>
    /// Its event-id start, readerIds and paradoxPath line up with the inputs of
    /// IParadoxReaderService.ReadEvents. It is the only method that also takes
    /// disableMultipleWorkTimes and disableRounds.
    /// </summary>
    Task RunParadox(Guid companyId, int importStartEventId, string readerIds, string paradoxPath, bool disableMultipleWorkTimes, bool disableRounds, bool allowEmptyEntrance, bool enableTicketLogs, int? configurationId = null);
    Task RunSQLQueryRcp(Guid companyId, string sql, string connectionString, bool allowEmptyEntrance, bool enableTicketLogs, int? configurationId = null);
    /// <summary>
    /// The only method with an autoClose flag and an optional RcpModule.
    /// </summary>
    Task RunUniKd(Guid companyId, string sql, string connectionString, bool allowEmptyEntrance, bool enableTicketLogs, bool autoClose, RcpModule? rcpModule = null, int? configurationId = null);
    /// <summary>
    /// Takes a base URL with a login and password instead of a connection string, plus an optional
    /// audience, and no enableTicketLogs flag.
    /// </summary>
    Task RunRcpImperoRest(Guid companyId, string baseUrl, string login, string password, bool allowEmptyEntrance, string audience = null, int? configurationId = null);
}
