/*
 * Reads attendance records from an external SQL Server database, turns them into background
 * work-time models, and returns them with the highest record Id as the key for the next
 * incremental run. The connection string in the command wins over the "RTAMS" connection string in
 * configuration, and with neither the handler throws. When the last synchronization holds a key,
 * the query is narrowed to records with a greater Id. Records are grouped per card and calendar
 * day and ordered by time, and SetExit derives each exit flag from the log type and the state
 * carried through the group.
 */
using Application.Core.BackgroundTasks;
using Application.Core.Repositories.Calendar;
using Dapper;
using Domain.WorkTimes;
using MediatR;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Configuration;

namespace Application.CaApplication.Imports;

/// <summary>
/// The result tuple holds the converted rows and the key to store for the next synchronization.
/// </summary>
public sealed class ImportRTAMSRcpCommand : IRequest<(ICollection<IBackgroundWorkTimeModel>, string)>
{
    public ImportRTAMSRcpCommand(string connectionString, WorkTimeImport lastSynchronization)
    {
        ConnectionString = connectionString;
        LastSynchronization = lastSynchronization;
    }

    public string ConnectionString { get; set; }
    
    public WorkTimeImport LastSynchronization { get; set; }
}

/// <summary>
/// Dapper fills these properties by matching the query's column aliases, and LogType is read from
/// the integer the CASE expression produces.
/// </summary>
internal class RTAMSRow
{
    public int Id { get; set; }

    public string CardId { get; set; } = null!;

    public DateTime DateTime { get; set; }

    public RTAMSLogType LogType { get; set; }
}

public sealed class ImportRTAMSRcpCommandHandler : IRequestHandler<ImportRTAMSRcpCommand, (ICollection<IBackgroundWorkTimeModel>, string)>
{
    private IConfiguration _configuration;

    /// <summary>
    /// The IN list keeps only the four type codes the CASE handles, so LogType is never NULL. The
    /// WHERE keyword is the anchor that QueryBasedOnLastSynchronization rewrites.
    /// </summary>
    private const string Query =
        """
        SELECT a.ID as Id, ue.IDNumber AS CardId,
               a.Clock AS DateTime,
               CASE
                   WHEN AttTypeId = 'H01' THEN 0
                   WHEN AttTypeId = 'H05' THEN 1
                   WHEN AttTypeId = 'H06' THEN 2
                   WHEN AttTypeId = 'H08' THEN 3
                   END AS LogType
        FROM ras_users u
        JOIN ras_attrecord a ON u.DIN = a.DIN
        JOIN ras_UserEx ue ON u.UID = ue.UID
        WHERE a.Clock > '2023-06-20T00:00:00'
          AND u.UserName <> 'ADMIN' AND AttTypeId IN ('H01', 'H05', 'H06', 'H08')
        ORDER BY a.ID DESC;
        """;

    public ImportRTAMSRcpCommandHandler(IConfiguration configuration)
    {
        _configuration = configuration;
    }

    public async Task<(ICollection<IBackgroundWorkTimeModel>, string)> Handle(ImportRTAMSRcpCommand request, CancellationToken cancellationToken)
    {
        string connectionStringConfig = _configuration.GetConnectionString("RTAMS");
        
        if (string.IsNullOrEmpty(request.ConnectionString) && string.IsNullOrEmpty(connectionStringConfig))
        {
            throw new Core.Exceptions.SepException("RAMS/TAMS configuration to db connection doesn't exist");
        }

        await using var connection = new SqlConnection(string.IsNullOrEmpty(request.ConnectionString) ? connectionStringConfig : request.ConnectionString);

        await connection.OpenAsync(cancellationToken);

        // LastKey is always bound, but the SQL only references it after the rewrite.
        var rcpRows = (await connection.QueryAsync<RTAMSRow>(QueryBasedOnLastSynchronization(Query, request.LastSynchronization), new { LastKey = request.LastSynchronization?.LastKey })).ToList();
        // Ids 10, 42 and 17 give "42". An empty result keeps the previous key, which may be null.
        var lastKey = rcpRows.Count > 0 ? rcpRows.Max(x => x.Id).ToString() : request.LastSynchronization?.LastKey;
        var rows = new List<IBackgroundWorkTimeModel>();

        // Each card-and-day group starts with a fresh entrance state, so a Default record at the
        // start of a day is not treated as an exit.
        var rowsToImport = rcpRows.GroupBy(r => new {r.CardId, Date = r.DateTime.Date});

        foreach (var rowToImport in rowsToImport)
        {
            var previousIsEntrance = false;
            
            foreach (var row in rowToImport.OrderBy(x => x.DateTime))
            {
                var workBusinessModel = row.LogType == RTAMSLogType.Business;
            
                rows.Add(new BackgroundWorkTimeModel()
                {
                    CardId = row.CardId,
                    BusinessExit = workBusinessModel,
                    Exit = SetExit(row, ref previousIsEntrance),
                    DateTime = row.DateTime
                });
            }
        }

        return (rows, lastKey);
    }

    /// <summary>
    /// Entrance and Business give false, Exit gives true, and Default gives the current
    /// previousIsEntrance. Every non-business record sets the state to the opposite of its own
    /// result. Business records leave the state untouched. For Entrance, Default, Default the
    /// results are false, true, false.
    /// </summary>
    private static bool SetExit(RTAMSRow row, ref bool previousIsEntrance)
    {
        var result = row.LogType switch
        {
            RTAMSLogType.Business => false,
            RTAMSLogType.Entrance => false,
            RTAMSLogType.Exit => true,
            RTAMSLogType.Default => previousIsEntrance,
            _ => throw new ArgumentOutOfRangeException()
        };
        
        if (row.LogType == RTAMSLogType.Business)
        {
            return result;
        }

        previousIsEntrance = !result;
        
        return result;
    }

    /// <summary>
    /// Without a stored key the query runs unchanged. With one, the Id filter is placed right after
    /// the WHERE keyword and ahead of the existing conditions.
    /// </summary>
    private static string QueryBasedOnLastSynchronization(string query, WorkTimeImport lastSynchronization)
    {
        if (lastSynchronization == null || string.IsNullOrEmpty(lastSynchronization.LastKey))
        {
            return query;
        }

        return query.Replace("WHERE", "WHERE a.ID > @LastKey AND ");
    }
}
