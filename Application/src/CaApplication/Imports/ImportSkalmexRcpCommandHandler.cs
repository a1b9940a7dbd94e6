/*
 * Reads attendance events, joined with their reader rows, from the SQL Server database named by
 * the command's connection string and converts them into background work-time models. An optional
 * last synchronization narrows the query to ids above the stored key and to events from a start
 * date onward. The handler returns the converted events together with the highest event id
 * fetched, so the caller can pass it back as the next LastKey.
 */
using Application.Core.BackgroundTasks;
using Application.Core.Exceptions;
using Application.Core.Repositories.Calendar;
using Dapper;
using MediatR;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Application.CaApplication.Imports
{
    public class ImportSkalmexRcpCommandHandler : IRequestHandler<ImportSkalmexRcpCommand, (ICollection<IBackgroundWorkTimeModel> Works, string LastKey)>
    {
        private readonly IConfiguration _configuration;
        public ImportSkalmexRcpCommandHandler(IConfiguration configuration)
        {
            _configuration = configuration;
        }
        public async Task<(ICollection<IBackgroundWorkTimeModel> Works, string LastKey)> Handle(ImportSkalmexRcpCommand request, CancellationToken cancellationToken)
        {
            // Fails before any connection is opened when the connection string is null or empty.
            if (string.IsNullOrEmpty(request.ConnectionString))
            {
                throw new SepException("Skalmex configuration to db connection doesn't exist");
            }
            // Rows with no card value are always excluded, and any further conditions are appended
            // with AND.
            var where = $" WHERE zd_Karta is not null";
            // Without a last synchronization, every row with a card is read; a blank LastKey skips
            // the key filter.
            if (request.LastSynchronization != null)
            {
                where += !string.IsNullOrWhiteSpace(request.LastSynchronization.LastKey) ? " AND zd_Id > @LastKey" : string.Empty;
                where += request.LastSynchronization.StartDate.HasValue ? $" AND zd_Czas >= '{request.LastSynchronization.StartDate.Value.ToString("yyyy-MM-dd")}'" : string.Empty;
            }
            List<SkalmexRcpRow> works;

            using (var connection = new SqlConnection(request.ConnectionString))
            {
                await connection.OpenAsync(cancellationToken);
                var sql = $@"SELECT * FROM kd_Zdarzenie INNER JOIN kd_Czytnik ON kd_Czytnik.cz_Id = kd_Zdarzenie.zd_IdCzytnik{where}";

                // LastKey is bound as a parameter and simply goes unused when the key condition
                // was not appended.
                works = (await connection.QueryAsync<SkalmexRcpRow>(sql, new { LastKey = request.LastSynchronization?.LastKey })).ToList();
            }

            // The maximum covers every fetched row, including types dropped below, so those still
            // advance the key; rows 10, 15 and 12 give "15", and no rows keep the previous key,
            // possibly null.
            var lastKey = works.Count > 0 ? works.Max(x => x.zd_Id).ToString() : request.LastSynchronization?.LastKey;

            var result = new List<IBackgroundWorkTimeModel>();
            // Only types 1, 2 and 8 are kept: 8 sets Exit, 2 sets BusinessExit, and 1 leaves both
            // false.
            foreach (var attendance in works.Where(x => new[] { 1, 2, 8 }.Contains(x.zd_IdTyp)))
            {
                result.Add(new BackgroundWorkTimeModel()
                {
                    Exit = attendance.zd_IdTyp == 8,
                    BusinessExit = attendance.zd_IdTyp == 2,
                    DateTime = attendance.zd_Czas,
                    CardId = attendance.zd_Karta.ToString(),
                    DeviceId = attendance.zd_IdCzytnik.ToString(),
                    DeviceName = attendance.cz_NumerSeryjny.Trim(),
                });
            }


            return (result, lastKey);
        }
    }
}
