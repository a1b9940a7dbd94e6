/*
 * Reads event log rows from a SQL Server database through Dapper and turns the ones with selected
 * event codes into background work-time models. A connection string on the request takes
 * precedence over the configured "RcpMaster" one. The query first joins employee cards; only if
 * that returns nothing is it repeated against the employees table, with the same filter and
 * parameters. The handler returns the models together with the highest row Id, which serves as the
 * key for the next synchronization.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Application.Core.BackgroundTasks;
using Application.Core.Exceptions;
using Application.Core.Repositories.Calendar;

using Dapper;

using MediatR;

using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Configuration;

namespace Application.CaApplication.Imports;

public class ImportRcpMasterCommandHandler : IRequestHandler<ImportRcpMasterCommand, (ICollection<IBackgroundWorkTimeModel>, string)>
{
    private readonly IConfiguration _configuration;

    /// <summary>
    /// Takes the card number from EmployeeCards.CardNumber.
    /// </summary>
    private const string QueryWithEmployeeCardsTable = "SELECT ele.ID as Id, ele.EmployeeID as EmployeeId, ec.CardNumber, ele.LoggedOn, et.Code, ele.TerminalID as TerminalId, ele.Deleted " +
        "FROM EventLogEntries AS ele INNER JOIN EmployeeCards AS ec ON ele.EmployeeID = ec.EmployeeID INNER JOIN EventTypes AS et ON ele.EventTypeID = et.ID";

    /// <summary>
    /// Takes the card number from Employees.RcpID, aliased as CardNumber so that rows map to the
    /// same RcpMasterRow shape as the card query.
    /// </summary>
    private const string QueryWithEmployeeTable = "SELECT ele.ID as Id, ele.EmployeeID as EmployeeId, ec.RcpID as CardNumber, ele.LoggedOn, et.Code, ele.TerminalID as TerminalId, ele.Deleted " +
        "FROM EventLogEntries AS ele INNER JOIN Employees AS ec ON ele.EmployeeID = ec.Id INNER JOIN EventTypes AS et ON ele.EventTypeID = et.ID";

    public ImportRcpMasterCommandHandler(IConfiguration configuration)
    {
        _configuration = configuration;
    }

    public async Task<(ICollection<IBackgroundWorkTimeModel>, string)> Handle(ImportRcpMasterCommand request, CancellationToken cancellationToken)
    {
        var serverSource = _configuration.GetConnectionString("RcpMaster");
        // Throws only when neither the request nor the configuration supplies a connection string.
        if (string.IsNullOrEmpty(request.ConnectionString) && string.IsNullOrEmpty(serverSource))
        {
            throw new SepException("RCP Master configuration to db connection doesn't exist");
        }

        // Deleted rows are always excluded, and each later condition is appended to this string
        // and bound through parameters.
        var where = " WHERE ele.Deleted != 'true'";
        var parameters = new DynamicParameters();
        if (request.LastSynchronization is not null)
        {
            if (!string.IsNullOrWhiteSpace(request.LastSynchronization.LastKey))
            {
                where += " AND ele.ID > @LastKey";
                parameters.Add("LastKey", request.LastSynchronization.LastKey);
            }

            if (request.LastSynchronization.StartDate.HasValue)
            {
                where += " AND ele.LoggedOn >= @StartDate";
                // Only the date is sent, formatted invariantly, so the time of day is dropped and
                // entries from the start of that day match.
                parameters.Add("StartDate", request.LastSynchronization.StartDate.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            }
        }

        List<RcpMasterRow> result;
        using (var connection = new SqlConnection(string.IsNullOrEmpty(request.ConnectionString) ? serverSource : request.ConnectionString))
        {
            await connection.OpenAsync(cancellationToken);

            var queryWithEmployeeCardsTable = QueryWithEmployeeCardsTable + where;
            result = (await connection.QueryAsync<RcpMasterRow>(queryWithEmployeeCardsTable, parameters)).ToList();

            // The fallback query runs only when the card-table query found no rows.
            if (result.Count == 0)
            {
                var queryWithEmployeeTable = QueryWithEmployeeTable + where;
                result = (await connection.QueryAsync<RcpMasterRow>(queryWithEmployeeTable, parameters)).ToList();
            }
        }

        // The key is taken from every fetched row, including those the code filter below skips;
        // with no rows, the previous key is kept so the next run does not start over.
        var lastKey = result.Count > 0
            ? result.Max(x => x.Id).ToString()
            : request.LastSynchronization?.LastKey;

        var commands = new List<IBackgroundWorkTimeModel>();

        // Codes 16 and 150 set Exit, 17 sets BusinessExit, and 0 sets neither flag.
        foreach (var row in result.Where(x => x.Code == 0 || x.Code == 16 || x.Code == 17 || x.Code == 150))
        {
            commands.Add(new BackgroundWorkTimeModel
            {
                Exit = row.Code == 16 || row.Code == 150,
                BusinessExit = row.Code == 17,
                DateTime = row.LoggedOn,
                CardId = row.CardNumber,
                DeviceId = row.TerminalId.ToString()
            });
        }

        return (commands, lastKey);
    }
}
