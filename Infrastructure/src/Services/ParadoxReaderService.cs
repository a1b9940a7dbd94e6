/*
 * Reads door events newer than a given ID from a Paradox EventsCache table over OLE DB and maps
 * each usable row to a work-time record. ReadEvents validates the reader-ID list, builds the
 * query, opens a connection through ParadoxIntermediary, fills a DataSet and maps rows by column
 * position. The last mapped event ID is returned through the out parameter, for the caller to pass
 * as previousEventId next time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Application.Core.BackgroundTasks;
using Application.Core.Helpers;
using Application.Core.Repositories.Calendar;
using Microsoft.Extensions.Logging;
using System.Data;
using System.Data.OleDb;

namespace Infrastructure.Services
{
    internal sealed class ParadoxReaderService : IParadoxReaderService
    {
        /// <summary>
        /// Allows only digits, whitespace, commas and parentheses, such as "(1, 2, 3)", because the
        /// list is inserted directly into the SQL IN clause.
        /// </summary>
        private static readonly Regex ReaderIdsPattern = new Regex(@"^[\d\s,()]+$");

        private readonly ILogger<ParadoxReaderService> logger;

        public ParadoxReaderService(ILogger<ParadoxReaderService> logger)
        {
            this.logger = logger;
        }

        /// <summary>
        /// The path names the folder holding the tables, and a backslash is appended after it.
        /// </summary>
        private string GetParadoxConnectionString(string paradoxPath) =>
            "Provider=Microsoft.Jet.OLEDB.4.0;" +
            "Extended Properties=Paradox 5.x;Data Source=" + paradoxPath + "\\;";

        public ICollection<IBackgroundWorkTimeModel> ReadEvents(int previousEventId, string readerIds, string paradoxPath, out int maxEventId)
        {
            // Stays 0 if validation or the connection fails, or if no row is mapped.
            maxEventId = 0;

            if (readerIds != null && !ReaderIdsPattern.IsMatch(readerIds))
            {
                logger.LogWarning("Paradox reader ids contain invalid characters");
                return new List<IBackgroundWorkTimeModel>();
            }

            var sql = "select * from EventsCache " +
                      $"where ECUniqueID > {previousEventId} and " +
                      $"ECReaderID in {readerIds} and (ECDoorType = 16 or ECDoorType = 0) Order BY ECUniqueID";

            var paradoxConnection = new ParadoxIntermediary(GetParadoxConnectionString(paradoxPath));
            using var connection = paradoxConnection.OpenConnection();
            if (connection.State != ConnectionState.Open)
            {
                logger.LogWarning($"Paradox connection unsuccessful;" + paradoxConnection.Message);
                return new List<IBackgroundWorkTimeModel>();
            }

            var paradoxFile = new OleDbDataAdapter(sql, connection);
            var ds = new DataSet();
            paradoxFile.Fill(ds);
            var workDayList = new List<IBackgroundWorkTimeModel>();

            foreach (var table in ds.Tables)
            {
                foreach (DataRow row in ((DataTable)table).Rows)
                {
                    // Columns are read by position from select *, so this depends on the table's
                    // column order. Rows with an empty seventh column are skipped.
                    if (!string.IsNullOrEmpty(row.ItemArray[6]?.ToString()))
                    {
                        var day = row.ItemArray[2] as DateTime?;
                        var hour = row.ItemArray[3] as DateTime?;
                        var cardNumber = row.ItemArray[5]?.ToString();
                        var door = row.ItemArray[8]?.ToString();
                        var eventStr = row.ItemArray[0]?.ToString();

                        if (day != null && hour != null && cardNumber != null && door != null && eventStr != null)
                        {
                            logger.LogInformation($"Paradox reader.Day:{day},hours:{hour},cardId:{cardNumber},door:{door},eventId:{eventStr}");
                            var doorTypeInt = int.Parse(door);
                            // Door type 16 sets Exit, and type 0 does not. DateTime adds hour's
                            // time of day to day, so a day at midnight plus 08:30 gives 08:30 that
                            // day.
                            workDayList.Add(new BackgroundWorkTimeModel
                            {
                                CardId = cardNumber,
                                Exit = doorTypeInt == 16,
                                DateTime = day.Value.Add(hour.Value.TimeOfDay)
                            });
                            // Rows arrive ordered by ECUniqueID, so the last mapped row holds the
                            // largest ID. For example, mapped IDs 101, 102 and 105 give 105.
                            maxEventId = int.Parse(eventStr);
                        }
                    }
                }
            }
            return workDayList;
        }
    }
}
