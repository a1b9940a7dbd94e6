using Application.Abstractions;
using Application.Core;
using Application.Core.BackgroundTasks;
using Application.Core.BackgroundTasks.Readers;
using Application.Core.Configuration;
using Application.Core.Helpers;
using Application.Core.Repositories.Calendar;
using Application.CaApplication.Imports;
using Domain.Enums;
using Domain.WorkTimes;
using MediatR;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System.Data.Common;
using System.Text;

namespace Infrastructure.Managers
{
    /// <summary>
    /// Callers either call Run for a company, which uses the configured options, or call one public
    /// Run* method with explicit values and a configurationId to import a single source.
    /// </summary>
    internal sealed class BackgroundWorkTimeManager : Application.Core.BackgroundTasks.IBackgroundWorkTimeManager
    {
        /// <summary>
        /// Fallback list used by ParseFileFormats when the configured format string is blank.
        /// Entries are compared with FileInfo.Extension, which includes the leading dot, so
        /// configured formats need the dot too; the comparison ignores case, so a file ending in
        /// .CSV matches ".csv".
        /// </summary>
        private static readonly string[] DefaultAcceptedFileFormats = [".txt", ".rcp", ".csv"];

        private readonly ILogger<BackgroundWorkTimeManager> _logger;
        /// <summary>
        /// Each settings object is read from IOptions once, in the constructor; the Implement*
        /// methods treat a null object, or a blank connection string or path on it, as a source
        /// that is switched off for this run.
        /// </summary>
        private readonly RcpWaspConfiguration _settingsWasp;
        private readonly RcpProtegeConfiguration _settingsProtege;
        private readonly RcpUniKDConfiguration_1 _settingsUniKd_1;
        private readonly RcpUniKDConfiguration_2 _settingsUniKd_2;
        private readonly RcpUnicardCsvFolderConfiguration _settingsUnicardCsv;
        private readonly RcpSmartTimeFolderConfiguration _settingsSmartTimeFormat;
        private readonly RcpLorvomexFormatConfiguration _settingsLorvomexFormat;
        private readonly RcpRegitechFormatConfiguration _settingsRegitechFormat;
        private readonly RcpUnicardSQLConfiguration _settingsUnicardSQL;
        private readonly RcpImperoRestConfiguration _settingsImperoRest;
        private readonly RcpQuerySqlConfiguration _settingsQuerySql;
        private readonly RcpParadoxConfiguration _settingsParadox;
        private readonly RcpMasterConfiguration _settingsRcpMaster;
        private readonly RcpSkalmexConfiguration _settingsSkalmex;

        /// <summary>
        /// Run writes the company id here before any source is imported, so it is already in place
        /// when the first Run* method starts.
        /// </summary>
        private readonly ICurrentUserService _currentUserService;
        /// <summary>
        /// Used by the Skalmex, RcpMaster, RTAMS, query and Impero paths, where a command does the
        /// reading; for all but Impero the command returns the events and the next key, and this
        /// class only stores that key.
        /// </summary>
        private readonly IMediator _mediator;

        /// <summary>
        /// Only the options values, the logger, the user service, the mediator and the provider are
        /// kept; the provider lets each Run* method open its own scope instead of holding scoped
        /// services such as IAppDbContext in a field.
        /// </summary>
        public BackgroundWorkTimeManager(
            ILogger<BackgroundWorkTimeManager> logger,
            IServiceProvider services,
            IOptions<RcpWaspConfiguration> settings,
            IOptions<RcpProtegeConfiguration> protegeSettings,
            IOptions<RcpUniKDConfiguration_1> settingsUniKd1,
            IOptions<RcpUniKDConfiguration_2> settingsUniKd2,
            IOptions<RcpUnicardCsvFolderConfiguration> settingsUnicardCsv,
            IOptions<RcpLorvomexFormatConfiguration> settingsLorvomexFormat,
            IOptions<RcpRegitechFormatConfiguration> settingsRegitechFormat,
            IOptions<RcpUnicardSQLConfiguration> settingsUnicardSQL,
            IOptions<RcpQuerySqlConfiguration> settingsQuerySQL,
            IOptions<RcpSmartTimeFolderConfiguration> settingsSmartTimeFormat,
            IOptions<RcpParadoxConfiguration> settingsParadox,
            IOptions<RcpSkalmexConfiguration> settingsSkalmex,
            IOptions<RcpMasterConfiguration> settingsRcpMaster,
            IOptions<RcpImperoRestConfiguration> settingsImperoRest,
            ICurrentUserService currentUserService,
            IMediator mediator)
        {
            _logger = logger;

            _settingsQuerySql = settingsQuerySQL.Value;
            _settingsSkalmex = settingsSkalmex.Value;
            _settingsRcpMaster = settingsRcpMaster.Value;
            _currentUserService = currentUserService;
            _mediator = mediator;
            _settingsImperoRest = settingsImperoRest.Value;
            _settingsParadox = settingsParadox.Value;

            Services = services;
            _settingsWasp = settings.Value;
            _settingsProtege = protegeSettings.Value;
            _settingsUniKd_1 = settingsUniKd1.Value;
            _settingsUniKd_2 = settingsUniKd2.Value;
            _settingsUnicardCsv = settingsUnicardCsv.Value;
            _settingsLorvomexFormat = settingsLorvomexFormat.Value;
            _settingsRegitechFormat = settingsRegitechFormat.Value;
            _settingsUnicardSQL = settingsUnicardSQL.Value;
            _settingsSmartTimeFormat = settingsSmartTimeFormat.Value;
        }

        private IServiceProvider Services { get; }

        /// <summary>
        /// Sources are imported one after another in the order written here, each awaited before
        /// the next starts. Most failures are caught and logged inside the Run* methods, so a
        /// broken source does not stop the later ones; anything thrown outside those try blocks,
        /// for example by int.Parse of a stored key in RunParadox or by the command in
        /// RunRcpImperoRest, leaves Run and skips every source after it.
        /// </summary>
        public async Task Run(Guid companyId)
        {
            _currentUserService.SetCompanyId(companyId);
            await ImplementWaspRcp(companyId);
            await ImplementProtegeRcp(companyId);
            await ImplementUniKd1(companyId);
            await ImplementUniKd2(companyId);
            await ImplementUnicardCsv(companyId);
            await ImplementLorvomexFormat(companyId);
            await ImplementRegitech(companyId);
            await ImplementUnicardSQLRcp(companyId);
            await ImplementSmartTimeTxt(companyId);
            await ImplementParadox(companyId);
            await ImplementSkalmex(companyId);
            await ImplementRcpMaster(companyId);
            await ImplementRTAMSRcp(companyId);
            await ImplementRcpQuery(companyId);
            await ImplementRcpImperoRest(companyId);
        }

        private async Task ImplementProtegeRcp(Guid companyId)
        {
            // Same kind of gate as the other Implement* methods: no options object or a blank
            // connection string means this source is off, and nothing is read or written.
            if (_settingsProtege is null || string.IsNullOrWhiteSpace(_settingsProtege.ConnectionString))
            {
                return;
            }

            await RunProtegeRcp(companyId,
            _settingsProtege.ConnectionString,
            _settingsProtege.AllowEmptyEntrance,
            _settingsProtege.EnableTicketLogs);
        }

        //Protege SQL Rcp
        public async Task RunProtegeRcp(Guid companyId, string connectionString, bool allowEmptyEntrance, bool enableTicketLogs, int? configurationId = null)
        {
            // Reads the view in one query, filtered by date and, once a key is stored, by EventID,
            // turns each row into an entry or exit, and advances LastKey to the largest EventID
            // read. The scope is disposed when the method returns, together with the context and
            // repositories taken from it.
            using var scope = Services.CreateScope();
            var context = scope.ServiceProvider.GetRequiredService<IAppDbContext>();
            var repository = scope.ServiceProvider.GetRequiredService<IRepositoryWrapper>();
            var workTimeRepository = scope.ServiceProvider.GetRequiredService<IWorkTimeRepository>();

            // With HasUsers false the method returns before opening the source connection or
            // touching the tracking row, so LastKey stays where it was.
            if (!repository.User.HasUsers())
            {
                return;
            }

            var builder = new SqlConnectionStringBuilder(connectionString);
            // The database name from the connection string is placed inside a bracketed identifier
            // in the query, so each ] is doubled to keep it part of the name; a catalog called
            // Rcp]Data becomes Rcp]]Data.
            var dbName = builder.InitialCatalog.Replace("]", "]]");

            // One tracking row per module, company and configuration id. EF Core compares the
            // nullable ConfigurationId with C# null semantics, so a call without configurationId
            // finds the row whose ConfigurationId is null, and a configured call finds only its
            // own row.
            var lastSynchronization = await context.WorkTimeBackground.FirstOrDefaultAsync(c => c.Module == RcpModule.Protege && c.CompanyId == companyId && c.ConfigurationId == configurationId);
            // Default lower bound used when no StartDate is stored; rows without ID_PRAC are
            // always excluded, which lets GetInt32(5) below assume a value.
            string sqlWhereClause = "where Time >= '2020-07-01' AND ID_PRAC is not null";
            // A stored StartDate replaces the default lower bound, written in yyyy-MM-dd form. It
            // is cleared after a successful run, so it acts as a one-time override.
            if (lastSynchronization?.StartDate != null)
            {
                sqlWhereClause = $"where Time >= '{lastSynchronization.StartDate.Value:yyyy-MM-dd}' AND ID_PRAC is not null";
            }

            // Once a key exists both conditions apply: rows must be on or after the date bound and
            // have an EventID greater than the stored key, which is passed as a parameter rather
            // than written into the text.
            if (lastSynchronization != null && !string.IsNullOrWhiteSpace(lastSynchronization.LastKey))
            {
                sqlWhereClause += " AND [EventID] > @lastKey";
            }
            // Columns are read by position below: 0 Event, 3 Door Name, 4 Time, 5 ID_PRAC, 6
            // EventID. The clause order by 7 sorts on the seventh selected column, EventID, so
            // rows arrive in key order.
            var sql = $@"
SELECT [Event]
      ,[User Name]
      ,[DoorID]
      ,[Door Name]
      ,[Time]
      ,[ID_PRAC]
      ,[EventID]
  FROM [{dbName}].[dbo].[VePrac_RCP_WE_WY]
  {sqlWhereClause}
  order by 7
";

            using (var cnn = new SqlConnection(connectionString))
            {
                try
                {
                    cnn.Open();

                    var command = new SqlCommand(sql, cnn);
                    // The parameter is added on every run, with "0" when nothing is stored; SQL
                    // Server accepts it even when the key condition is absent from the query text.
                    command.Parameters.AddWithValue("@lastKey", lastSynchronization?.LastKey ?? "0");
                    var reader = command.ExecuteReader();

                    List<IBackgroundWorkTimeModel> workTimes = new();
                    int maxEventId = 0;

                    while (reader.Read())
                    {
                        // ID_PRAC must be an int column; it becomes the card id as decimal text
                        // before padding.
                        var cardId = reader.GetInt32(5).ToString();
                        var inOut = reader.GetString(0);
                        var dateTime = reader.GetDateTime(4);
                        var reader_name = reader.GetString(3);
                        var eventID_s = reader.GetInt32(6);
                        // Kept as a running maximum rather than taken from the last row, so the
                        // stored key is right whatever order the rows arrive in.
                        if (eventID_s > maxEventId)
                        {
                            maxEventId = eventID_s;
                        }

                        // Left-pads the card id with zeros to at least five characters: 42 becomes
                        // 00042, while 123456 is left as it is.
                        while (cardId.Length < 5)
                        {
                            cardId = "0" + cardId;
                        }

                        // Only an Event value exactly equal to Exit, with that casing, counts as
                        // an exit; every other value is stored as an entry, and this source never
                        // marks a business exit.
                        workTimes.Add(new BackgroundWorkTimeModel { Exit = inOut == "Exit", BusinessExit = false, CardId = cardId, DateTime = dateTime });
                    }

                    // RunBackgroundTask takes the batch, the company, allowEmptyEntrance, the two
                    // flags that RunParadox fills with disableMultipleWorkTimes and disableRounds
                    // (false here) and enableTicketLogs. On false the method logs and returns
                    // without touching the tracking row or committing, so the same events are read
                    // again next time.
                    if (!await workTimeRepository.RunBackgroundTask(workTimes, companyId, allowEmptyEntrance, false, false, enableTicketLogs))
                    {
                        _logger.LogError("RCP Import finished unsuccessfully:" + companyId.ToString());
                        return;
                    }
                    // With no rows the key stays null and an existing LastKey is kept. With
                    // EventIDs 101, 102 and 105 the key becomes "105", and the next run asks only
                    // for EventID > 105.
                    var lastKey = workTimes.Count > 0 ? maxEventId.ToString() : null;
                    if (lastSynchronization != null)
                    {
                        // Clearing StartDate makes later runs fall back to the default date bound
                        // plus the key filter.
                        lastSynchronization.StartDate = null;
                        lastSynchronization.LastModified = DateTime.Now;
                        if (!string.IsNullOrWhiteSpace(lastKey))
                        {
                            lastSynchronization.LastKey = lastKey;
                        }
                    }
                    else
                    {
                        // First run for this module, company and configuration: a new tracking row
                        // is added, with a null LastKey if the query returned nothing, in which
                        // case the next run reads with the date filter alone again.
                        lastSynchronization = new WorkTimeImport
                        {
                            Module = RcpModule.Protege,
                            CompanyId = companyId,
                            LastModified = System.DateTime.Now,
                            LastKey = lastKey,
                            ConfigurationId = configurationId,
                        };
                        await context.WorkTimeBackground.AddAsync(lastSynchronization);
                    }
                    // Commit saves the tracking-row change and is reached only after
                    // RunBackgroundTask succeeded.
                    await repository.Commit();
                }
                catch (Exception exception)
                {
                    // Connection failures, bad casts in GetInt32 or GetString (including a NULL in
                    // a column read with them) and failures from RunBackgroundTask or Commit are
                    // logged here; the exception does not leave the method, so Run goes on to the
                    // next source.
                    _logger.LogError(exception.ToString());
                }
            }
        }
        //Unicard SQL Rcp
        private async Task ImplementUnicardSQLRcp(Guid companyId)
        {
            if (_settingsUnicardSQL is null || string.IsNullOrWhiteSpace(_settingsUnicardSQL.ConnectionString))
            {
                return;
            }

            await RunUnicardSQLRcp(companyId,
            _settingsUnicardSQL.Sql,
            _settingsUnicardSQL.ConnectionString,
            _settingsUnicardSQL.AllowEmptyEntrance,
            _settingsUnicardSQL.EnableTicketLogs);
        }
        /// <summary>
        /// Reads registrations from a SQL Server table, or from a caller-supplied query, and
        /// advances LastKey to the largest id read. Tracking uses module Rcp6262, separate from the
        /// Rcp_1 and Rcp_2 rows kept by RunUniKd for the same table.
        /// </summary>
        public async Task RunUnicardSQLRcp(Guid companyId, string sql, string connectionString, bool allowEmptyEntrance, bool enableTicketLogs, int? configurationId = null)
        {
            using var scope = Services.CreateScope();
            var context = scope.ServiceProvider.GetRequiredService<IAppDbContext>();
            var repository = scope.ServiceProvider.GetRequiredService<IRepositoryWrapper>();
            var workTimeRepository = scope.ServiceProvider.GetRequiredService<IWorkTimeRepository>();

            if (!repository.User.HasUsers())
            {
                return;
            }

            // Key used both as the @lastKey parameter and as the text that replaces [lastKey] in a
            // custom query; "0" until a key has been stored.
            var lastKeyRCP = "0";

            var lastSynchronization = await context.WorkTimeBackground.FirstOrDefaultAsync(c => c.Module == RcpModule.Rcp6262 && c.CompanyId == companyId && c.ConfigurationId == configurationId);
            // Applies only to the built-in query; a custom sql is sent without this filter and
            // does its own filtering. Rows must have a card number and carry the fixed description
            // code shown.
            var filter = " WHERE PLR_CARD_NUMBER is not null AND PLR_DESCR_CODE = 230";
            if (lastSynchronization != null  && !string.IsNullOrWhiteSpace(lastSynchronization.LastKey))
            {
                filter += " AND [PLR_ID] > @lastKey";

                lastKeyRCP = lastSynchronization.LastKey;
            }

            var commandText = "";

            // A blank sql selects the built-in query. Otherwise the custom text is used as given,
            // with each [lastKey] replaced by the stored key as plain text: WHERE ID > [lastKey]
            // with key 1500 becomes WHERE ID > 1500. The @lastKey parameter is also supplied, so a
            // custom query may use either form.
            if (string.IsNullOrEmpty(sql))
            {
                commandText = @"
                    SELECT [PLR_ID]
                          ,ISNULL([PLR_CARD_NUMBER], 0)
                          ,[PLR_DATE]
                          ,[PLR_INOUT] 
                          ,[PLR_MODE] 
                      FROM [dbo].[PL_REGISTRATIONS] " + filter + @" ORDER BY PLR_DATE
                      ";
            }
            else {
                commandText = sql;
                if (commandText.Contains("[lastKey]"))
                {
                    commandText = commandText.Replace("[lastKey]", lastKeyRCP);
                }
            }

            using (var cnn = new SqlConnection(connectionString))
            {
                try
                {
                    cnn.Open();

                    var command = new SqlCommand(commandText, cnn);
                    command.Parameters.AddWithValue("@lastKey", lastKeyRCP);
                    var reader = command.ExecuteReader();

                    List<IBackgroundWorkTimeModel> workTimes = new();
                    int maxEventId = 0;

                    while (reader.Read())
                    {
                        // Columns are read by position, so a custom query has to return the same
                        // shape: 0 int id, 1 card number, 2 datetime, 3 int direction, 4 int mode.
                        // The card column is read with ToString, so any type works there; the
                        // built-in query maps a NULL card to 0.
                        var cardId = reader[1].ToString();
                        var exit = reader.GetInt32(3);
                        var businessExit = reader.GetInt32(4);
                        var dateTime = reader.GetDateTime(2);
                        var eventId = reader.GetInt32(0);
                        // Rows come sorted by PLR_DATE, not by id, so the largest id has to be
                        // tracked explicitly rather than taken from the last row.
                        if (eventId > maxEventId)
                        {
                            maxEventId = eventId;
                        }
                        // Direction 2 means exit, and a business exit also needs mode 2, so it is
                        // never set on an entry. Direction 2 with mode 2 gives a business exit,
                        // direction 1 with mode 2 a plain entry, direction 2 with mode 1 a plain
                        // exit.
                        workTimes.Add(new BackgroundWorkTimeModel { Exit = exit == 2, BusinessExit = exit == 2 && businessExit == 2, CardId = cardId, DateTime = dateTime });
                    }

                    if (!await workTimeRepository.RunBackgroundTask(workTimes, companyId, allowEmptyEntrance, false, false, enableTicketLogs))
                    {
                        _logger.LogError("RCP Import finished unsuccessfully:" + companyId.ToString());
                        return;
                    }

                    var lastKey = workTimes.Count > 0 ? maxEventId.ToString() : null;

                    if (lastSynchronization != null)
                    {
                        // Unlike RunProtegeRcp and RunWaspRcp, this source has no StartDate
                        // handling, so only LastKey and the timestamp change.
                        lastSynchronization.LastModified = System.DateTime.Now;
                        if (!string.IsNullOrWhiteSpace(lastKey))
                        {
                            lastSynchronization.LastKey = lastKey;
                        }
                    }
                    else
                    {
                        lastSynchronization = new WorkTimeImport
                        {
                            Module = RcpModule.Rcp6262,
                            CompanyId = companyId,
                            LastModified = System.DateTime.Now,
                            LastKey = lastKey,
                            ConfigurationId = configurationId,
                        };
                        await context.WorkTimeBackground.AddAsync(lastSynchronization);
                    }
                    await repository.Commit();
                }
                catch (Exception exception)
                {
                    _logger.LogError(exception.ToString());
                }
            }
        }

        //Skalmex SQL Rcp
        private async Task ImplementSkalmex(Guid companyId)
        {
            if (_settingsSkalmex is null || string.IsNullOrWhiteSpace(_settingsSkalmex.ConnectionString))
            {
                return;
            }

            await RunSkalmexSQLRcp(companyId,
            _settingsSkalmex.ConnectionString,
            _settingsSkalmex.AllowEmptyEntrance,
            _settingsSkalmex.EnableTicketLogs);
        }
        /// <summary>
        /// Reading and key calculation are done by ImportSkalmexRcpCommand, which receives the
        /// tracking row (possibly null) and returns the events and the next key; this method only
        /// runs the batch and stores the key. The RcpMaster, RTAMS and query sources below repeat
        /// this pattern.
        /// </summary>
        public async Task RunSkalmexSQLRcp(Guid companyId, string connectionString, bool allowEmptyEntrance, bool enableTicketLogs, int? configurationId = null)
        {
            using var scope = Services.CreateScope();
            var context = scope.ServiceProvider.GetRequiredService<IAppDbContext>();
            var repository = scope.ServiceProvider.GetRequiredService<IRepositoryWrapper>();
            var workTimeRepository = scope.ServiceProvider.GetRequiredService<IWorkTimeRepository>();

            if (!repository.User.HasUsers())
            {
                return;
            }

            var lastSynchronization = await context.WorkTimeBackground.FirstOrDefaultAsync(c => c.Module == RcpModule.Skalmex && c.CompanyId == companyId && c.ConfigurationId == configurationId);

            try
            {
                // The command is sent inside the try, so its failures are logged like the rest; a
                // null or blank returned key leaves any stored LastKey unchanged.
                var (workTimes, lastKey) = await _mediator.Send(new ImportSkalmexRcpCommand(connectionString, lastSynchronization));

                if (!await workTimeRepository.RunBackgroundTask(workTimes, companyId, allowEmptyEntrance, false, false, enableTicketLogs))
                {
                    _logger.LogError("RCP Import finished unsuccessfully:" + companyId.ToString());
                    return;
                }
                if (lastSynchronization != null)
                {
                    lastSynchronization.LastModified = System.DateTime.Now;
                    if (!string.IsNullOrWhiteSpace(lastKey))
                    {
                        lastSynchronization.LastKey = lastKey;
                    }
                }
                else
                {
                    lastSynchronization = new WorkTimeImport
                    {
                        Module = RcpModule.Skalmex,
                        CompanyId = companyId,
                        LastModified = System.DateTime.Now,
                        LastKey = lastKey,
                        ConfigurationId = configurationId,
                    };
                    await context.WorkTimeBackground.AddAsync(lastSynchronization);
                }
                await repository.Commit();
            }
            catch (Exception exception)
            {
                _logger.LogError(exception.ToString());
            }
        }
        //RcpMaster SQL Rcp
        private async Task ImplementRcpMaster(Guid companyId)
        {
            if (_settingsRcpMaster is null || string.IsNullOrWhiteSpace(_settingsRcpMaster.ConnectionString))
            {
                return;
            }

            await RunRcpMasterSQLRcp(companyId,
            _settingsRcpMaster.ConnectionString,
            _settingsRcpMaster.AllowEmptyEntrance,
            _settingsRcpMaster.EnableTicketLogs);
        }
        /// <summary>
        /// Same flow as RunSkalmexSQLRcp, with ImportRcpMasterCommand and module RcpMaster, so its
        /// tracking row is separate from those of the other sources.
        /// </summary>
        public async Task RunRcpMasterSQLRcp(Guid companyId, string connectionString, bool allowEmptyEntrance, bool enableTicketLogs, int? configurationId = null)
        {
            using var scope = Services.CreateScope();
            var context = scope.ServiceProvider.GetRequiredService<IAppDbContext>();
            var repository = scope.ServiceProvider.GetRequiredService<IRepositoryWrapper>();
            var workTimeRepository = scope.ServiceProvider.GetRequiredService<IWorkTimeRepository>();

            if (!repository.User.HasUsers())
            {
                return;
            }

            var lastSynchronization = await context.WorkTimeBackground.FirstOrDefaultAsync(c => c.Module == RcpModule.RcpMaster && c.CompanyId == companyId && c.ConfigurationId == configurationId);

            try
            {
                var (workTimes, lastKey) = await _mediator.Send(new ImportRcpMasterCommand(connectionString, lastSynchronization));

                if (!await workTimeRepository.RunBackgroundTask(workTimes, companyId, allowEmptyEntrance, false, false, enableTicketLogs))
                {
                    _logger.LogError("RCP Import finished unsuccessfully:" + companyId.ToString());
                    return;
                }
                if (lastSynchronization != null)
                {
                    lastSynchronization.LastModified = System.DateTime.Now;
                    if (!string.IsNullOrWhiteSpace(lastKey))
                    {
                        lastSynchronization.LastKey = lastKey;
                    }
                }
                else
                {
                    lastSynchronization = new WorkTimeImport
                    {
                        Module = RcpModule.RcpMaster,
                        CompanyId = companyId,
                        LastModified = System.DateTime.Now,
                        LastKey = lastKey,
                        ConfigurationId = configurationId,
                    };
                    await context.WorkTimeBackground.AddAsync(lastSynchronization);
                }
                await repository.Commit();
            }
            catch (Exception exception)
            {
                _logger.LogError(exception.ToString());
            }
        }
        //RTAMS SQL Rcp
        private async Task ImplementRTAMSRcp(Guid companyId)
        {
            // Gated by and fed from _settingsRcpMaster, the same options ImplementRcpMaster reads,
            // so both sources run or both skip and they share connection string and flags; their
            // tracking rows still differ by module.
            if (_settingsRcpMaster is null || string.IsNullOrWhiteSpace(_settingsRcpMaster.ConnectionString))
            {
                return;
            }

            await RunRTAMSSqlRcp(companyId,
            _settingsRcpMaster.ConnectionString,
            _settingsRcpMaster.AllowEmptyEntrance,
            _settingsRcpMaster.EnableTicketLogs);
        }

        /// <summary>
        /// Same flow as RunSkalmexSQLRcp, with ImportRTAMSRcpCommand and module RTAMS.
        /// </summary>
        public async Task RunRTAMSSqlRcp(Guid companyId, string connectionString, bool allowEmptyEntrance, bool enableTicketLogs, int? configurationId = null)
        {
            using var scope = Services.CreateScope();
            var context = scope.ServiceProvider.GetRequiredService<IAppDbContext>();
            var repository = scope.ServiceProvider.GetRequiredService<IRepositoryWrapper>();
            var workTimeRepository = scope.ServiceProvider.GetRequiredService<IWorkTimeRepository>();

            if (!repository.User.HasUsers())
            {
                return;
            }

            var lastSynchronization = await context.WorkTimeBackground.FirstOrDefaultAsync(c => c.Module == RcpModule.RTAMS && c.CompanyId == companyId && c.ConfigurationId == configurationId);

            try
            {
                var (workTimes, lastKey) = await _mediator.Send(new ImportRTAMSRcpCommand(connectionString, lastSynchronization));

                if (!await workTimeRepository.RunBackgroundTask(workTimes, companyId, allowEmptyEntrance, false, false, enableTicketLogs))
                {
                    _logger.LogError("RCP Import finished unsuccessfully:" + companyId.ToString());
                    return;
                }
                if (lastSynchronization != null)
                {
                    lastSynchronization.LastModified = System.DateTime.Now;
                    if (!string.IsNullOrWhiteSpace(lastKey))
                    {
                        lastSynchronization.LastKey = lastKey;
                    }
                }
                else
                {
                    lastSynchronization = new WorkTimeImport
                    {
                        Module = RcpModule.RTAMS,
                        CompanyId = companyId,
                        LastModified = System.DateTime.Now,
                        LastKey = lastKey,
                        ConfigurationId = configurationId,
                    };
                    await context.WorkTimeBackground.AddAsync(lastSynchronization);
                }
                await repository.Commit();
            }
            catch (Exception exception)
            {
                _logger.LogError(exception.ToString());
            }
        }


        //RcpQuery SQL Rcp
        private async Task ImplementRcpQuery(Guid companyId)
        {
            if (_settingsQuerySql is null || string.IsNullOrWhiteSpace(_settingsQuerySql.ConnectionString))
            {
                return;
            }

            await RunSQLQueryRcp(companyId,
            _settingsQuerySql.ConnectionString,
            _settingsQuerySql.Sql,
            _settingsQuerySql.AllowEmptyEntrance,
            _settingsQuerySql.EnableTicketLogs);
        }
        /// <summary>
        /// Same flow as RunSkalmexSQLRcp, except the command also receives the query text and the
        /// company id; it gets the tracking row stored under module Query and returns the events
        /// and the next key.
        /// </summary>
        public async Task RunSQLQueryRcp(Guid companyId, string connectionString, string Sql, bool allowEmptyEntrance, bool enableTicketLogs, int? configurationId = null)
        {
            using var scope = Services.CreateScope();
            var context = scope.ServiceProvider.GetRequiredService<IAppDbContext>();
            var repository = scope.ServiceProvider.GetRequiredService<IRepositoryWrapper>();
            var workTimeRepository = scope.ServiceProvider.GetRequiredService<IWorkTimeRepository>();

            if (!repository.User.HasUsers())
            {
                return;
            }

            var lastSynchronization = await context.WorkTimeBackground.FirstOrDefaultAsync(c => c.Module == RcpModule.Query && c.CompanyId == companyId && c.ConfigurationId == configurationId);
            try
            {
                var (workTimes, lastKey) = await _mediator.Send(new ImportRcpQueryCommand()
                {
                    ConnectionString = connectionString,
                    LastSynchronization = lastSynchronization,
                    Query = Sql,
                    CompanyId = companyId
                });

                if (!await workTimeRepository.RunBackgroundTask(workTimes, companyId, allowEmptyEntrance, false, false, enableTicketLogs))
                {
                    _logger.LogError("RCP Import finished unsuccessfully:" + companyId.ToString());
                    return;
                }
                if (lastSynchronization != null)
                {
                    lastSynchronization.LastModified = System.DateTime.Now;
                    if (!string.IsNullOrWhiteSpace(lastKey))
                    {
                        lastSynchronization.LastKey = lastKey;
                    }
                }
                else
                {
                    lastSynchronization = new WorkTimeImport
                    {
                        Module = RcpModule.Query,
                        CompanyId = companyId,
                        LastModified = System.DateTime.Now,
                        LastKey = lastKey,
                        ConfigurationId = configurationId,
                    };
                    await context.WorkTimeBackground.AddAsync(lastSynchronization);
                }
                await repository.Commit();
            }
            catch (Exception exception)
            {
                _logger.LogError(exception.ToString());
            }
        }

        private async Task ImplementUnicardCsv(Guid companyId)
        {
            if (_settingsUnicardCsv is null || string.IsNullOrWhiteSpace(_settingsUnicardCsv.Path))
            {
                return;
            }

            await RunUnicardCsv(companyId,
                _settingsUnicardCsv.Path,
                _settingsUnicardCsv.UserIdIndexStart,
                _settingsUnicardCsv.UserIdIndexLength,
                _settingsUnicardCsv.AcceptedFileFormats,
                _settingsUnicardCsv.AllowEmptyEntrance,
                _settingsUnicardCsv.EnableTicketLogs);
        }

        /// <summary>
        /// Folder source: every accepted file in path is read line by line, the lines of all files
        /// go into one batch, and after a successful RunBackgroundTask every listed file is moved
        /// to Backup. No tracking row is written, so the folder contents are the only state. The
        /// whole body, scope included, is in the try, so a missing folder or an unreadable file is
        /// logged and nothing is moved.
        /// </summary>
        public async Task RunUnicardCsv(Guid companyId, string path, int userIdIndexStart, int userIdIndexLength, string acceptedFileFormats, bool allowEmptyEntrance, bool enableTicketLogs)
        {
            try
            {
                using var scope = Services.CreateScope();
                var context = scope.ServiceProvider.GetRequiredService<IAppDbContext>();
                var repository = scope.ServiceProvider.GetRequiredService<IRepositoryWrapper>();
                var workTimeRepository = scope.ServiceProvider.GetRequiredService<IWorkTimeRepository>();

                if (!repository.User.HasUsers())
                {
                    return;
                }

                var workTimes = new List<IBackgroundWorkTimeModel>();

                // Files are ordered by creation time, oldest first, and the Backup subfolder is
                // created if missing; Backup itself is never listed, because GetFiles looks only
                // at the folder's own files.
                var files = GetFiles(path, acceptedFileFormats);

                foreach (var file in files)
                {
                    // Files are decoded as ASCII, so any byte above 127 is read as a question
                    // mark.
                    using (StreamReader sr = new StreamReader(file.FullName, Encoding.ASCII))
                    {
                        while (await sr.ReadLineAsync() is { } line)
                        {
                            // ReadLineUnicard receives the raw line and the configured card-id
                            // start and length; a null result drops only that line, and the other
                            // lines still count.
                            var workTime = Application.Core.BackgroundTasks.Readers.CsvReader.ReadLineUnicard(line, userIdIndexStart, userIdIndexLength);
                            if (workTime is not null) { workTimes.Add(workTime); }
                        }
                    }
                }

                // Runs even when no file was found, with an empty batch. On false the files stay
                // in the folder and are read again next time.
                if (!await workTimeRepository.RunBackgroundTask(workTimes, companyId, allowEmptyEntrance, false, false, enableTicketLogs))
                {
                    _logger.LogError("RCP Import finished unsuccessfully:" + companyId.ToString());
                    return;
                }

                // Files are moved before Commit and without a timestamp. If Commit then fails, the
                // error is logged with the files already in Backup; a name already present in
                // Backup makes File.Move throw, which is logged, leaves that file and the ones
                // after it in place, and skips Commit.
                MoveFilesToBackupFolder(files, false);
                await repository.Commit();
            }
            catch (Exception exception)
            {
                _logger.LogError(exception.ToString());
            }
        }

        private async Task ImplementSmartTimeTxt(Guid companyId)
        {
            if (_settingsSmartTimeFormat is null || string.IsNullOrWhiteSpace(_settingsSmartTimeFormat.Path))
            {
                return;
            }

            await RunSmartTimeTxt(companyId,
                _settingsSmartTimeFormat.Path,
                _settingsSmartTimeFormat.UserIdIndexStart,
                _settingsSmartTimeFormat.UserIdIndexLength,
                _settingsSmartTimeFormat.AcceptedFileFormats,
                _settingsSmartTimeFormat.AllowEmptyEntrance,
                _settingsSmartTimeFormat.EnableTicketLogs);
        }

        /// <summary>
        /// Reads semicolon-separated lines of card id, date, entry time and exit time; one line can
        /// yield an entry, an exit, both or nothing. Lines that fail a check are skipped silently,
        /// while a bad value that reaches Substring or the DateTime constructor throws, is caught
        /// below and cancels the whole batch with no file moved.
        /// </summary>
        public async Task RunSmartTimeTxt(Guid companyId, string path, int userIdIndexStart, int userIdIndexLength, string acceptedFileFormats, bool allowEmptyEntrance, bool enableTicketLogs)
        {
            try
            {
                using var scope = Services.CreateScope();
                var context = scope.ServiceProvider.GetRequiredService<IAppDbContext>();
                var repository = scope.ServiceProvider.GetRequiredService<IRepositoryWrapper>();
                var workTimeRepository = scope.ServiceProvider.GetRequiredService<IWorkTimeRepository>();

                if (!repository.User.HasUsers())
                {
                    return;
                }

                var workTimes = new List<IBackgroundWorkTimeModel>();

                var files = GetFiles(path, acceptedFileFormats);

                foreach (var file in files)
                {
                    using (StreamReader sr = new StreamReader(file.FullName, Encoding.ASCII))
                    {
                        var line = string.Empty;
                        while ((line = sr.ReadLine()) != null)
                        {
                            var lineParts = line.Split(';');
                            // Exactly four fields are required; a line with a trailing semicolon
                            // splits into five and is skipped.
                            if (lineParts.Length == 4)
                            {
                                // The trimmed card field must be exactly userIdIndexLength
                                // characters, the date field must be non-blank, and at least one
                                // of the two time fields must be non-blank.
                                if (lineParts[0].Trim().Length != 0 && lineParts[0].Trim().Length == userIdIndexLength)
                                {
                                    if (lineParts[1].Trim().Length != 0)
                                    {
                                        if (lineParts[2].Trim().Length != 0 || lineParts[3].Trim().Length != 0)
                                        {
                                            // Substring works on the untrimmed field: with start 0
                                            // and length 5, "00042" gives 00042 but " 00042" gives
                                            // " 0004", and a start above 0 on a field of exactly
                                            // that length runs past the end and throws.
                                            var cardId = lineParts[0].Substring(userIdIndexStart, userIdIndexLength);

                                            var year = 0;
                                            // The date field is read by position: year from
                                            // characters 0 to 3, month from 5 and 6, day from 8
                                            // and 9, so characters 4 and 7 can be any separator. A
                                            // field shorter than ten characters makes Substring
                                            // throw, while a non-numeric part only skips the line.
                                            if (int.TryParse(lineParts[1].Substring(0, 4), out year))
                                            {
                                                var month = 0;
                                                if (int.TryParse(lineParts[1].Substring(5, 2), out month))
                                                {
                                                    var day = 0;
                                                    if (int.TryParse(lineParts[1].Substring(8, 2), out day))
                                                    {
                                                        var hour = 0;
                                                        var minute = 0;

                                                        // Asterisks are removed from both time fields before
                                                        // parsing, so *7:05 is read as 7:05, giving hour 7
                                                        // and minute 5.
                                                        var strWej = lineParts[2].Replace("*", "").Trim();
                                                        var strWey = lineParts[3].Replace("*", "").Trim();

                                                        if (strWej.Length > 0)
                                                        {
                                                            var czasArrWej = strWej.Split(':');
                                                            if (czasArrWej.Length == 2)
                                                            {
                                                                // An unreadable entry time skips the rest of the
                                                                // line with continue, so its exit time is lost too;
                                                                // an entry time without exactly one colon is ignored
                                                                // and the exit is still read.
                                                                if (!int.TryParse(czasArrWej[0], out hour) || !int.TryParse(czasArrWej[1], out minute))
                                                                {
                                                                    continue;
                                                                }
                                                                // Values outside the calendar or clock, such as
                                                                // month 13 or hour 25, make the DateTime constructor
                                                                // throw, which cancels the whole import through the
                                                                // outer catch.
                                                                var dt = new DateTime(year, month, day, hour, minute, 0);
                                                                workTimes.Add(new BackgroundWorkTimeModel { Exit = false, BusinessExit = false, CardId = cardId, DateTime = dt });
                                                            }
                                                        }
                                                        if (strWey.Length > 0)
                                                        {
                                                            var czasArrWey = strWey.Split(':');
                                                            // An unreadable exit time drops only the exit
                                                            // record; the entry already added from the same line
                                                            // is kept.
                                                            if (czasArrWey.Length == 2 && int.TryParse(czasArrWey[0], out hour) && int.TryParse(czasArrWey[1], out minute))
                                                            {
                                                                var dt = new DateTime(year, month, day, hour, minute, 0);
                                                                workTimes.Add(new BackgroundWorkTimeModel { Exit = true, BusinessExit = false, CardId = cardId, DateTime = dt });
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                if (!await workTimeRepository.RunBackgroundTask(workTimes, companyId, allowEmptyEntrance, false, false, enableTicketLogs))
                {
                    _logger.LogError("RCP Import finished unsuccessfully:" + companyId.ToString());
                    return;
                }

                // Moved with a yyyyMMdd_HHmmss timestamp prefix, so a file name seen before does
                // not collide in Backup unless it is moved again within the same second.
                MoveFilesToBackupFolder(files, true);
                await repository.Commit();
            }
            catch (Exception exception)
            {
                _logger.LogError(exception.ToString());
            }
        }

        private async Task ImplementRegitech(Guid companyId)
        {
            if (_settingsRegitechFormat is null || string.IsNullOrWhiteSpace(_settingsRegitechFormat.Path))
            {
                return;
            }

            await RunRegitech(companyId,
                _settingsRegitechFormat.Path,
                _settingsRegitechFormat.AcceptedFileFormats,
                _settingsRegitechFormat.AllowEmptyEntrance,
                _settingsRegitechFormat.EnableTicketLogs);
        }

        /// <summary>
        /// Reads semicolon-separated lines with exactly eight fields, keeping only those whose
        /// fourth field is one of the listed codes; the third field is the card id, the fifth the
        /// date and time, and the sixth and seventh mark exit and business exit.
        /// </summary>
        public async Task RunRegitech(Guid companyId, string path, string acceptedFileFormats, bool allowEmptyEntrance, bool enableTicketLogs)
        {
            try
            {
                using var scope = Services.CreateScope();
                var context = scope.ServiceProvider.GetRequiredService<IAppDbContext>();
                var repository = scope.ServiceProvider.GetRequiredService<IRepositoryWrapper>();
                var workTimeRepository = scope.ServiceProvider.GetRequiredService<IWorkTimeRepository>();

                if (!repository.User.HasUsers())
                {
                    return;
                }

                var workTimes = new List<IBackgroundWorkTimeModel>();

                var files = GetFiles(path, acceptedFileFormats);

                // Codes are compared as trimmed text, so "01" does not match "1".
                var validCodes = new List<string>() { "1", "2", "3", "4", "7", "8" };

                foreach (var file in files)
                {
                    using (StreamReader sr = new StreamReader(file.FullName, Encoding.ASCII))
                    {
                        var line = string.Empty;
                        while ((line = sr.ReadLine()) != null)
                        {
                            var lineParts = line.Split(';');

                            if (lineParts.Length == 8)
                            {
                                var rCode = lineParts[3].Trim();
                                if (validCodes.Contains(rCode))
                                {
                                    var cardId = lineParts[2].Trim();
                                    // Convert.ToDateTime parses with the current culture of the
                                    // process, so the accepted date layout follows that culture; a
                                    // value it cannot parse throws and cancels the whole batch.
                                    var dateTime = Convert.ToDateTime(lineParts[4].Trim());

                                    // Each flag is set only when its field reads TAK in any letter
                                    // case; every other value, blank included, is false. Business
                                    // exit does not depend on the exit flag here.
                                    workTimes.Add(new BackgroundWorkTimeModel { Exit = lineParts[5].Trim().ToUpper() == "TAK", BusinessExit = lineParts[6].Trim().ToUpper() == "TAK", CardId = cardId, DateTime = dateTime });
                                }
                            }
                        }
                    }
                }

                if (!await workTimeRepository.RunBackgroundTask(workTimes, companyId, allowEmptyEntrance, false, false, enableTicketLogs))
                {
                    _logger.LogError("Import finished unsuccessfully:" + companyId.ToString());
                    return;
                }

                MoveFilesToBackupFolder(files, true);
                await repository.Commit();
            }
            catch (Exception exception)
            {
                _logger.LogError(exception.ToString());
            }
        }

        private async Task ImplementLorvomexFormat(Guid companyId)
        {
            if (_settingsLorvomexFormat is null || string.IsNullOrWhiteSpace(_settingsLorvomexFormat.Path))
            {
                return;
            }

            await RunLorvomexFormat(companyId,
                _settingsLorvomexFormat.Path,
                _settingsLorvomexFormat.UserIdIndexStart,
                _settingsLorvomexFormat.UserIdIndexLength,
                _settingsLorvomexFormat.AcceptedFileFormats,
                _settingsLorvomexFormat.AllowEmptyEntrance,
                _settingsLorvomexFormat.EnableTicketLogs);
        }

        /// <summary>
        /// Reads fixed-width lines where every value sits at a set position and only the card id
        /// position comes from settings. No length or format check is made, so a line shorter than
        /// 24 characters, blank lines included, or a non-digit in a numeric position throws and
        /// cancels the whole batch.
        /// </summary>
        public async Task RunLorvomexFormat(Guid companyId, string path, int userIdIndexStart, int userIdIndexLength, string acceptedFileFormats, bool allowEmptyEntrance, bool enableTicketLogs)
        {
            try
            {
                using var scope = Services.CreateScope();
                var context = scope.ServiceProvider.GetRequiredService<IAppDbContext>();

                var repository = scope.ServiceProvider.GetRequiredService<IRepositoryWrapper>();
                var workTimeRepository = scope.ServiceProvider.GetRequiredService<IWorkTimeRepository>();

                if (!repository.User.HasUsers())
                {
                    return;
                }

                var workTimes = new List<IBackgroundWorkTimeModel>();

                var files = GetFiles(path, acceptedFileFormats);

                foreach (var file in files)
                {
                    using (var sr = new StreamReader(file.FullName, Encoding.ASCII))
                    {
                        while (await sr.ReadLineAsync() is { } line)
                        {
                            var span = line.AsSpan();
                            var id = span.Slice(userIdIndexStart, userIdIndexLength).ToString();
                            // Date and time come from positions 10 to 21: four digits of year,
                            // then two each of month, day, hour and minute, with seconds always 0.
                            var year = int.Parse(span.Slice(10, 4), System.Globalization.NumberStyles.Integer);
                            var month = int.Parse(span.Slice(14, 2), System.Globalization.NumberStyles.Integer);
                            var day = int.Parse(span.Slice(16, 2), System.Globalization.NumberStyles.Integer);
                            var hour = int.Parse(span.Slice(18, 2), System.Globalization.NumberStyles.Integer);
                            var minute = int.Parse(span.Slice(20, 2), System.Globalization.NumberStyles.Integer);

                            var dateTime = new DateTime(year, month, day, hour, minute, 0);

                            // Position 22 holds the direction digit and position 23 the mode
                            // digit. 0 at position 22 means exit and any other digit entry; 2 at
                            // position 23 sets BusinessExit even on an entry. So 0 and 2 give a
                            // business exit, 1 and 0 a plain entry, and 1 and 2 an entry that
                            // still carries BusinessExit.
                            var exit = int.Parse(span.Slice(22, 1), System.Globalization.NumberStyles.Integer);
                            var r = int.Parse(span.Slice(23, 1), System.Globalization.NumberStyles.Integer);

                            workTimes.Add(new BackgroundWorkTimeModel { Exit = exit == 0, BusinessExit = r == 2, CardId = id, DateTime = dateTime });
                        }
                    }
                }

                if (!await workTimeRepository.RunBackgroundTask(workTimes, companyId, allowEmptyEntrance, false, false, enableTicketLogs))
                {
                    // Logged with a message template, so the company id is kept as a structured
                    // value instead of being concatenated into the text.
                    _logger.LogError("RCP Import finished unsuccessfully: {CompanyId}", [companyId]);
                    return;
                }

                MoveFilesToBackupFolder(files, true);
                await repository.Commit();
            }
            catch (Exception exception)
            {
                _logger.LogError(exception.ToString());
            }
        }

        /// <summary>
        /// The two configured instances call RunUniKd with their own module, Rcp_1 or Rcp_2, so
        /// each keeps its own tracking row even when both read the same database.
        /// </summary>
        private async Task ImplementUniKd1(Guid companyId)
        {
            if (_settingsUniKd_1 is null || string.IsNullOrWhiteSpace(_settingsUniKd_1.ConnectionString))
            {
                return;
            }

            await RunUniKd(companyId,
                _settingsUniKd_1.Sql,
                _settingsUniKd_1.ConnectionString,
                _settingsUniKd_1.AllowEmptyEntrance,
                _settingsUniKd_1.EnableTicketLogs,
                _settingsUniKd_1.AutoClose,
                RcpModule.Rcp_1);
        }

        private async Task ImplementUniKd2(Guid companyId)
        {
            if (_settingsUniKd_2 is null || string.IsNullOrWhiteSpace(_settingsUniKd_2.ConnectionString))
            {
                return;
            }

            await RunUniKd(companyId,
                _settingsUniKd_2.Sql,
                _settingsUniKd_2.ConnectionString,
                _settingsUniKd_2.AllowEmptyEntrance,
                _settingsUniKd_2.EnableTicketLogs,
                _settingsUniKd_2.AutoClose,
                RcpModule.Rcp_2);
        }

        /// <summary>
        /// Reads registrations like RunUnicardSQLRcp but also carries a device id and name, and
        /// passes autoClose to RunBackgroundTask. A null rcpModule falls back to Rcp_1, which
        /// shares the tracking row of ImplementUniKd1 when configurationId is also null.
        /// </summary>
        public async Task RunUniKd(Guid companyId, string sql, string connectionString, bool allowEmptyEntrance, bool enableTicketLogs, bool autoClose, RcpModule? rcpModule = null, int? configurationId = null)
        {
            var currentRcpModule = rcpModule ?? RcpModule.Rcp_1;

            using var scope = Services.CreateScope();
            var context = scope.ServiceProvider.GetRequiredService<IAppDbContext>();
            var repository = scope.ServiceProvider.GetRequiredService<IRepositoryWrapper>();
            var workTimeRepository = scope.ServiceProvider.GetRequiredService<IWorkTimeRepository>();

            if (!repository.User.HasUsers())
            {
                return;
            }

            var lastKeyRCP = "0";

            var lastSynchronization = await context.WorkTimeBackground.FirstOrDefaultAsync(c => c.Module == currentRcpModule && c.CompanyId == companyId && c.ConfigurationId == configurationId);
            var filter = " WHERE PLR_CARD_NUMBER is not null AND PLR_DESCR_CODE = 230";
            if (lastSynchronization != null && !string.IsNullOrWhiteSpace(lastSynchronization.LastKey))
            {
                filter += " AND [PLR_ID] > @lastKey";

                lastKeyRCP = lastSynchronization.LastKey;
            }

            var commandText = "";

            if (string.IsNullOrEmpty(sql))
            {
                // The built-in query selects PLR_ACCESS_POINT_ID twice, as columns 5 and 6, so the
                // same value is used as both DeviceId and DeviceName.
                commandText = @"
                    SELECT [PLR_ID]
                          ,ISNULL([PLR_CARD_NUMBER], 0)
                          ,[PLR_DATE]
                          ,[PLR_INOUT] 
                          ,[PLR_MODE]
                          ,[PLR_ACCESS_POINT_ID]
                          ,[PLR_ACCESS_POINT_ID]
                      FROM [dbo].[PL_REGISTRATIONS] " + filter + @" ORDER BY PLR_DATE
                      ";
            }
            else 
            {
                // Custom text is handled as in RunUnicardSQLRcp: the filter is not added and
                // [lastKey] is replaced by the stored key as plain text.
                commandText = sql;
                if (commandText.Contains("[lastKey]"))
                {
                    commandText = commandText.Replace("[lastKey]", lastKeyRCP);
                }
            }

            using (var cnn = new SqlConnection(connectionString))
            {
                try
                {
                    cnn.Open();

                    var command = new SqlCommand(commandText, cnn);
                    command.Parameters.AddWithValue("@lastKey", lastKeyRCP);
                    var reader = await command.ExecuteReaderAsync();

                    List<IBackgroundWorkTimeModel> workTimes = new();
                    int maxEventId = 0;

                    while (reader.Read())
                    {
                        // Positions 0 to 4 have the same shape as in RunUnicardSQLRcp, with
                        // direction 2 meaning exit and mode 2 marking a business exit on exits
                        // only.
                        var cardId = reader[1].ToString();
                        var exit = reader.GetInt32(3);
                        var businessExit = reader.GetInt32(4);
                        var dateTime = reader.GetDateTime(2);
                        var eventId = reader.GetInt32(0);

                        if (eventId > maxEventId)
                        {
                            maxEventId = eventId;
                        }

                        string? deviceId = null;
                        string? deviceName = null;
                        // Device columns are optional: a custom query returning five columns still
                        // works, and NULL device values stay null. When present they must be text
                        // columns, since GetString on another type throws.
                        if (reader.FieldCount >= 7)
                        {
                            if (!reader.IsDBNull(5))
                            {
                                deviceId = reader.GetString(5)?.Trim();
                            }
                            if (!reader.IsDBNull(6))
                            {
                                deviceName = reader.GetString(6)?.Trim();
                            }
                        }

                        workTimes.Add(new BackgroundWorkTimeModel
                        {
                            Exit = exit == 2,
                            BusinessExit = exit == 2 && businessExit == 2,
                            CardId = cardId,
                            DateTime = dateTime,
                            DeviceId = deviceId,
                            DeviceName = deviceName
                        });
                    }

                    // Only this path passes autoClose to RunBackgroundTask; on false nothing is
                    // committed and LastKey is kept.
                    if (!await workTimeRepository.RunBackgroundTask(workTimes, companyId, allowEmptyEntrance, false, false, enableTicketLogs, autoClose))
                    {
                        _logger.LogError("RCP Import finished unsuccessfully:" + companyId.ToString());
                        return;
                    }

                    var lastKey = workTimes.Count > 0 ? maxEventId.ToString() : null;

                    if (lastSynchronization != null)
                    {
                        lastSynchronization.LastModified = System.DateTime.Now;
                        if (!string.IsNullOrWhiteSpace(lastKey))
                        {
                            lastSynchronization.LastKey = lastKey;
                        }
                    }
                    else
                    {
                        lastSynchronization = new WorkTimeImport
                        {
                            Module = currentRcpModule,
                            CompanyId = companyId,
                            LastModified = System.DateTime.Now,
                            LastKey = lastKey,
                            ConfigurationId = configurationId,
                        };
                        await context.WorkTimeBackground.AddAsync(lastSynchronization);
                    }
                    await repository.Commit();
                }
                catch (Exception exception)
                {
                    _logger.LogError(exception.ToString());
                }
                finally
                {
                    // Closing in finally runs on success, on failure and on the early return; the
                    // using block then disposes the connection as well.
                    cnn.Close();
                }
            }
        }

        private async Task ImplementParadox(Guid companyId)
        {
            if (_settingsParadox is null || string.IsNullOrWhiteSpace(_settingsParadox.PathParadox))
            {
                return;
            }

            await RunParadox(companyId,
                _settingsParadox.ImportStartEventId,
                _settingsParadox.ReaderIds,
                _settingsParadox.PathParadox,
                _settingsParadox.DisableMultipleWorkTimes,
                _settingsParadox.DisableRounds,
                _settingsParadox.AllowEmptyEntrance,
                _settingsParadox.EnableTicketLogs);
        }

        /// <summary>
        /// Reads events through IParadoxReaderService, starting after a numeric key tracked under
        /// module Rcp_3. This path has no try block, so failures in reading, parsing the key,
        /// RunBackgroundTask or Commit leave the method and Run.
        /// </summary>
        public async Task RunParadox(Guid companyId, int importStartEventId, string readerIds, string paradoxPath, bool disableMultipleWorkTimes, bool disableRounds, bool allowEmptyEntrance, bool enableTicketLogs, int? configurationId = null)
        {
            using var scope = Services.CreateScope();
            var context = scope.ServiceProvider.GetRequiredService<IAppDbContext>();
            var paradoxReader = scope.ServiceProvider.GetRequiredService<IParadoxReaderService>();
            var repository = scope.ServiceProvider.GetRequiredService<IRepositoryWrapper>();
            var workTimeRepository = scope.ServiceProvider.GetRequiredService<IWorkTimeRepository>();

            if (!repository.User.HasUsers())
            {
                return;
            }

            var currentRcpModule = RcpModule.Rcp_3;
            // The configured ImportStartEventId is used until a key is stored; after that the
            // stored LastKey wins and the setting is ignored. The key is parsed with int.Parse, so
            // it must hold a whole number.
            var lastEventId = importStartEventId;
            var lastSynchronization = await context.WorkTimeBackground.FirstOrDefaultAsync(c => c.Module == currentRcpModule && c.CompanyId == companyId && c.ConfigurationId == configurationId);

            if (lastSynchronization != null && !string.IsNullOrWhiteSpace(lastSynchronization.LastKey))
            {
                lastEventId = int.Parse(lastSynchronization.LastKey);
            }

            // ReadEvents receives the start id, the configured reader ids and the path, and
            // reports through eventId the id to store as the next starting point.
            var workTimes = paradoxReader.ReadEvents(lastEventId, readerIds, paradoxPath, out int eventId);

            // An empty result returns before RunBackgroundTask and before any tracking row is
            // written, so the first row appears only once some events have been read.
            if (workTimes.Count == 0)
            {
                return;
            }

            // Only this path passes disableMultipleWorkTimes and disableRounds from its settings;
            // the other sources pass false for both.
            if (!await workTimeRepository.RunBackgroundTask(workTimes, companyId, allowEmptyEntrance, disableMultipleWorkTimes, disableRounds, enableTicketLogs))
            {
                _logger.LogError("RCP Import finished unsuccessfully:" + companyId.ToString());
                return;
            }

            // The events are committed before the key is updated, and the key is saved by a second
            // Commit; if that second save fails, the next run starts from the old key again.
            await repository.Commit();

            if (workTimes.Count > 0)
            {
                if (lastSynchronization != null)
                {
                    lastSynchronization.LastModified = System.DateTime.Now;
                    lastSynchronization.LastKey = eventId.ToString();
                }
                else
                {
                    lastSynchronization = new WorkTimeImport
                    {
                        Module = currentRcpModule,
                        CompanyId = companyId,
                        LastModified = System.DateTime.Now,
                        LastKey = eventId.ToString(),
                        ConfigurationId = configurationId,
                    };
                    await context.WorkTimeBackground.AddAsync(lastSynchronization);
                }
                await repository.Commit();
            }
        }

        //Wasp RCP
        private async Task ImplementWaspRcp(Guid companyId)
        {
            if (_settingsWasp is null || string.IsNullOrWhiteSpace(_settingsWasp.ConnectionString))
            {
                return;
            }

            await RunWaspRcp(companyId,
            _settingsWasp.ConnectionString,
            _settingsWasp.AllowEmptyEntrance,
            _settingsWasp.EnableTicketLogs);
        }

        /// <summary>
        /// Reads log entries with their properties from a SQL Server database, turns each log id
        /// into at most one event, and keeps the largest log id as LastKey.
        /// </summary>
        public async Task RunWaspRcp(Guid companyId, string connectionString, bool allowEmptyEntrance, bool enableTicketLogs, int? configurationId = null)
        {
            using var scope = Services.CreateScope();
            var context = scope.ServiceProvider.GetRequiredService<IAppDbContext>();
            var repository = scope.ServiceProvider.GetRequiredService<IRepositoryWrapper>();
            var workTimeRepository = scope.ServiceProvider.GetRequiredService<IWorkTimeRepository>();

            if (!repository.User.HasUsers())
            {
                return;
            }

            var lastSynchronization = await context.WorkTimeBackground.FirstOrDefaultAsync(c => c.Module == RcpModule.Wasp && c.CompanyId == companyId && c.ConfigurationId == configurationId);

            // With no tracking row the default date bound is used. A row without LastKey uses
            // StartDate, or LastModified when StartDate is null, as the date bound. A row with
            // LastKey uses only IDRow > @lastKey, and no date is checked at all.
            var filter = "where l.MessageTime > '2020-01-01'";
            if (lastSynchronization != null)
            {
                var dateTime = lastSynchronization.StartDate ?? lastSynchronization.LastModified;
                filter = string.IsNullOrWhiteSpace(lastSynchronization.LastKey) ? $"where l.MessageTime > '{dateTime:yyyy-MM-dd}'" : "where l.IDRow > @lastKey";
            }
            // Every variant of the filter also restricts the log to one fixed message type.
            filter += " AND IDMessage = '16877F05-E96F-48D9-A85A-488BF67D7D18'";
            // The join yields one row per matching property, so a single log id appears once for
            // each of its *PersonId, DeviceId and *DeviceReader properties; order by 1 sorts on
            // the log id.
            var sql = $@"
                select l.IDRow as Id,
	                   l.MessageTime as DateTime,
	                   prop.Value,
                       prop.Name as PropName
                from [Wasp].[dbo].[Log] l
                inner join [Wasp].[dbo].[Log_Property] prop on l.IDRow = prop.IDRow and (prop.Name = '*PersonId' or prop.Name = 'DeviceId' or prop.Name = '*DeviceReader')
                {filter}
                order by 1
";

            using (var cnn = new SqlConnection(connectionString))
            {
                try
                {
                    cnn.Open();

                    var command = new SqlCommand(sql, cnn);
                    command.Parameters.AddWithValue("@lastKey", lastSynchronization?.LastKey ?? "0");
                    var reader = command.ExecuteReader();

                    // Rows are buffered first because one log entry is spread over several rows
                    // and can be turned into an event only once all of them are read.
                    List<Wasp> data = new();

                    while (reader.Read())
                    {
                        // MessageTime is taken as UTC and converted to the server's local time
                        // zone; ConvertTimeFromUtc treats a value whose kind is unspecified, as
                        // SqlDataReader returns it, as UTC.
                        DateTime dateTime = TimeZoneInfo.ConvertTimeFromUtc(reader.GetDateTime(1), TimeZoneInfo.Local);

                        Wasp wasp = new()
                        {
                            Id = reader.GetInt32(0),
                            DateTime = dateTime,
                            Value = reader.GetString(2),
                            PropName = reader.GetString(3),
                        };

                        data.Add(wasp);
                    }

                    // Rows are grouped by log id: for each distinct id all its property rows are
                    // collected, and the upper-cased *PersonId value becomes the card id. An id
                    // with no person value, or a blank one, produces no event.
                    var eventsIdList = data.Select(c => c.Id).Distinct().ToList();
                    // Reader values listed here mark exits; a *DeviceReader value not in the list,
                    // or no such property at all, makes the event an entry. Matching is exact and
                    // case-sensitive.
                    var scanners = new[] { "ef5291a4-17fe-4e15-bddc-efb9f16365b3", "fdaf94d0-bdcb-4d88-a7ea-c940a64caeb0", "bda42d23-92c2-4f68-b24d-e2b4a3a76f18", "d35e792e-1e39-429f-a751-f4cc809deee6", "e4430169-3464-4e28-be9e-eb2a532ff7a1", "a782132c-c7f4-4809-918e-fce62f60881b", "d6bd81fb-7a22-4eda-b13a-f00ad5ca7aa1" };
                    var workTimes = new List<IBackgroundWorkTimeModel>();
                    foreach (var eventId in eventsIdList)
                    {
                        var workTime = new BackgroundWorkTimeModel();

                        var wasps = data.Where(c => c.Id == eventId).ToList();
                        var personId = wasps.FirstOrDefault(c => c.PropName == "*PersonId");

                        if (personId != null)
                        {
                            workTime.CardId = personId.Value?.ToUpper();

                            if (!string.IsNullOrWhiteSpace(workTime.CardId))
                            {
                                // The event time is taken from the *PersonId row, which carries
                                // the MessageTime of its log entry.
                                workTime.DateTime = personId.DateTime;

                                var deviceReader = wasps.FirstOrDefault(c => c.PropName == "*DeviceReader")?.Value;

                                workTime.Exit = scanners.Contains(deviceReader);

                                workTimes.Add(workTime);
                            }
                        }
                    }

                    if (!await workTimeRepository.RunBackgroundTask(workTimes, companyId, allowEmptyEntrance, false, false, enableTicketLogs))
                    {
                        _logger.LogError("RCP Import finished unsuccessfully:" + companyId.ToString());
                        return;
                    }

                    // The key comes from every row read, including log ids that produced no event,
                    // so those ids are not fetched again. With rows for ids 7, 7, 9 and 12 the key
                    // becomes "12".
                    var lastKey = data.Count > 0 ? data.Select(c => c.Id).Max().ToString() : null;

                    if (lastSynchronization != null)
                    {
                        // StartDate is cleared as in RunProtegeRcp; once LastKey is set the filter
                        // uses the key only, and the dates matter again only while LastKey is
                        // blank.
                        lastSynchronization.StartDate = null;
                        lastSynchronization.LastModified = System.DateTime.Now;
                        if (!string.IsNullOrWhiteSpace(lastKey))
                        {
                            lastSynchronization.LastKey = lastKey;
                        }
                    }
                    else
                    {
                        lastSynchronization = new WorkTimeImport
                        {
                            Module = RcpModule.Wasp,
                            CompanyId = companyId,
                            LastModified = System.DateTime.Now,
                            LastKey = lastKey,
                            ConfigurationId = configurationId,
                        };
                        await context.WorkTimeBackground.AddAsync(lastSynchronization);
                    }
                    await repository.Commit();
                }
                catch (Exception exception)
                {
                    _logger.LogError(exception.ToString());
                }
            }
        }

        /// <summary>
        /// Moves each file into the Backup subfolder of its own directory, with the path joined by
        /// backslashes. With addTimeStamp the current time in yyyyMMdd_HHmmss form and an
        /// underscore are put in front of the name, taken separately for each file; without it the
        /// name is unchanged, and File.Move throws if Backup already holds that name.
        /// </summary>
        private void MoveFilesToBackupFolder(FileInfo[] files, bool addTimeStamp)
        {
            foreach (var file in files)
            {
                string fileName = addTimeStamp ? DateTime.Now.ToString("yyyyMMdd_HHmmss") + "_" + Path.GetFileName(file.FullName) : Path.GetFileName(file.FullName);
                File.Move(file.FullName, file.DirectoryName + "\\Backup\\" + fileName);
            }
        }
        /// <summary>
        /// Lists only the folder's own files, not those in subfolders, keeps files whose extension
        /// is in the accepted list and orders them by creation time so older files are read first.
        /// A missing folder throws DirectoryNotFoundException, which the calling Run* method logs.
        /// </summary>
        private FileInfo[] GetFiles(string path, string acceptedFileFormats, bool createBackupFolder = true)
        {
            var formats = ParseFileFormats(acceptedFileFormats);

            DirectoryInfo directory = new(path);

            var files = directory.GetFiles()
                .Where(file => formats.Any(format => format.Equals(file.Extension, StringComparison.OrdinalIgnoreCase)))
                .OrderBy(p => p.CreationTime)
                .ToArray();

            // Backup is created before any file is read, so the later moves have a target; every
            // caller here uses the default true. CreateSubdirectory also returns an existing
            // folder without error.
            if (createBackupFolder)
            {
                if (directory.GetDirectories().All(d => d.Name != "Backup"))
                {
                    directory.CreateSubdirectory("Backup");
                }
            }

            return files;
        }

        /// <summary>
        /// Splits the comma-separated setting and trims each entry: ".txt, .csv" gives .txt and
        /// .csv. Empty entries are kept, so ".txt," also yields an empty format, which matches
        /// files without an extension because their Extension is empty.
        /// </summary>
        private string[] ParseFileFormats(string fileFormats)
        {
            if (!string.IsNullOrWhiteSpace(fileFormats))
            {
                return fileFormats.Split(',', StringSplitOptions.TrimEntries);
            }

            return DefaultAcceptedFileFormats;
        }

        //Impero Rest
        private async Task ImplementRcpImperoRest(Guid companyId)
        {
            // BaseUrl, Login and Password must all be non-blank. EnableTicketLogs is not passed on
            // for this source.
            if (_settingsImperoRest is null
                || string.IsNullOrWhiteSpace(_settingsImperoRest.BaseUrl)
                || string.IsNullOrWhiteSpace(_settingsImperoRest.Login)
                || string.IsNullOrWhiteSpace(_settingsImperoRest.Password))
            {
                return;
            }

            await RunRcpImperoRest(
                companyId,
                _settingsImperoRest.BaseUrl,
                _settingsImperoRest.Login,
                _settingsImperoRest.Password,
                _settingsImperoRest.AllowEmptyEntrance,
                _settingsImperoRest.Audience
            );
        }

        /// <summary>
        /// All the work is left to ImportImperoRcpRestCommand; this method opens no scope and has
        /// no HasUsers check, tracking row or try block, so an exception from the command leaves
        /// Run.
        /// </summary>
        public async Task RunRcpImperoRest(Guid companyId, string baseUrl, string login, string password, bool allowEmptyEntrance, string audience = null, int? configurationId = null)
        {
            await _mediator.Send(new Application.CaApplication.Imports.ImportImperoRcpRestCommand(companyId, baseUrl, login, password, allowEmptyEntrance, audience, configurationId));
        }
    }

}
