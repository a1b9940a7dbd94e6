/*
 * Runs a caller-supplied SELECT against a client SQL Server database and returns the rows as
 * work-time models, with the largest Id as the next key. Handle first rejects queries that do not
 * start with SELECT and strips one trailing semicolon. When the stored key parses as an integer,
 * it adds an "Id > key" condition. Rows are read as BackgroundWorkTimeDbRowModel so the Id can be
 * used for the key, then wrapped as plain BackgroundWorkTimeModel. Query failures are logged and
 * yield an empty list with the previous key.
 */
using Application.Core.BackgroundTasks;
using Application.Core.Repositories.Calendar;
using Dapper;
using Domain.WorkTimes;
using MediatR;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Logging;

namespace Application.CaApplication.Imports;

public class ImportRcpQueryCommand : IRequest<(ICollection<IBackgroundWorkTimeModel>, string)>
{
    public string ConnectionString { get; set; }

    public WorkTimeImport LastSynchronization;

    public string Query { get; set; }

    public Guid CompanyId { get; set; }
}

public class BackgroundWorkTimeDbRowModel : BackgroundWorkTimeModel
{
    public int? Id { get; set; }

    /// <summary>
    /// Creates a new BackgroundWorkTimeModel from this row, so the returned objects are of the base
    /// type.
    /// </summary>
    public BackgroundWorkTimeModel GetPrimaryModel => new BackgroundWorkTimeModel(this);
}

public class ImportRcpQueryCommandHandler : IRequestHandler<ImportRcpQueryCommand, (ICollection<IBackgroundWorkTimeModel>, string)>
{
    private readonly ILogger<ImportRcpMasterCommandHandler> _logger;

    private const string WhereWord = "WHERE";

    public ImportRcpQueryCommandHandler(ILogger<ImportRcpMasterCommandHandler> logger)
    {
        _logger = logger;
    }

    public async Task<(ICollection<IBackgroundWorkTimeModel>, string)> Handle(ImportRcpQueryCommand request, CancellationToken cancellationToken)
    {
        var lastKey = request.LastSynchronization?.LastKey;
        
        // A rejected query yields null rows rather than an empty list, and the key stays
        // unchanged.
        if (!request.Query.StartsWith("SELECT", StringComparison.OrdinalIgnoreCase))
        {
            _logger.LogWarning("RCP import query - The query must begin with a SELECT statement");
            
            return (null, lastKey);
        }

        var indexOfWhere = request.Query.IndexOf(WhereWord, StringComparison.OrdinalIgnoreCase);

        // This lets a condition appended at the end follow the last clause. With key 5, "SELECT *
        // FROM t;" becomes "SELECT * FROM t WHERE Id > 5".
        if (request.Query.Last() == ';')
        {
            request.Query = request.Query.Substring(0, request.Query.Length - 1);
        }

        // A missing or non-numeric key leaves the query as written. With key 7, "SELECT * FROM t
        // WHERE x = 1" becomes "SELECT * FROM t WHERE Id > 7 AND  x = 1".
        if (int.TryParse(lastKey, out int parsedLastKey))
        {
            if (indexOfWhere != -1)
            {
                request.Query = request.Query.Insert(indexOfWhere + WhereWord.Length, $" Id > {parsedLastKey} AND ");
            }
            else
            {
                // Without a WHERE the condition goes before GROUP BY or ORDER BY when present,
                // otherwise at the end of the query.
                var indexOfClause = request.Query.IndexOf("GROUP BY", StringComparison.OrdinalIgnoreCase);
                if (indexOfClause == -1)
                {
                    indexOfClause = request.Query.IndexOf("ORDER BY", StringComparison.OrdinalIgnoreCase);
                }

                request.Query = indexOfClause == -1
                    ? request.Query + $" {WhereWord} Id > {parsedLastKey}"
                    : request.Query.Insert(indexOfClause, $"{WhereWord} Id > {parsedLastKey} ");
            }          
        }
        
        try
        {
            await using var connection = new SqlConnection(request.ConnectionString);
            
            await connection.OpenAsync(cancellationToken);

            var rows = (await connection.QueryAsync<BackgroundWorkTimeDbRowModel>(request.Query)).ToArray();

            // Ids 3, 9 and 5 give "9". An empty result keeps the key from the previous
            // synchronization.
            lastKey = rows.Length == 0 
                ? lastKey
                : rows.Max(x => x.Id).ToString();
            
            _logger.LogWarning("Import RCP from query, count of results from client DB: {@rowsCount}", rows.Length);

            return (rows.Select(x => x.GetPrimaryModel).Cast<IBackgroundWorkTimeModel>().ToArray(), lastKey);
        }
        catch (Exception e)
        {
            _logger.LogWarning(e.Message);
            
            // Unlike a rejected query, this path returns an empty list, and it keeps the key from
            // before the query.
            return (new List<IBackgroundWorkTimeModel>(), lastKey);
        }
    }
}
