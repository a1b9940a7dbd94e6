/*
 * Returns one work-time import configuration by id as a brief, with its secrets masked as "***".
 * Handle projects the row in the database query and throws NotFoundException when no row has the
 * id. It then passes a non-blank connection string to ReplaceConnectionStringPassword, which reads
 * the password with SqlConnectionStringBuilder and masks its text.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using Domain.Enums;
using MediatR;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.WorkTimeImportConfiguration.Queries.GetWorkTimeImportConfiguration
{
    public class GetWorkTimeImportConfigurationQueryHandler
        : IRequestHandler<GetWorkTimeImportConfigurationQuery, WorkTimeImportConfigurationBrief>
    {
        private readonly IAppDbContext _context;

        public GetWorkTimeImportConfigurationQueryHandler(IAppDbContext context)
        {
            _context = context;
        }

        public async Task<WorkTimeImportConfigurationBrief> Handle(
            GetWorkTimeImportConfigurationQuery request,
            CancellationToken cancellationToken)
        {
            // The projection runs inside the query, so only the brief's columns are read. A null
            // or empty password passes through unchanged, and any other password becomes "***", so
            // the stored value never leaves this handler. ImportStartDate becomes year-month-day
            // text, or stays null when unset.
            var wtic = await _context.WorkTimeImportConfigurations
                .Select(x => new WorkTimeImportConfigurationBrief
                {
                    Id = x.Id,
                    Description = x.Description,
                    UserIdIndexLength = x.UserIdIndexLength,
                    UserIdIndexStart = x.UserIdIndexStart,
                    ImportStartDate = x.ImportStartDate == null ? null : x.ImportStartDate.Value.ToString("yyyy-MM-dd"),
                    Sql = x.Sql,
                    Type = x.Type,
                    ConnectionString = x.ConnectionString,
                    AllowEmptyEntrance = x.AllowEmptyEntrance,
                    FilePath = x.FilePath,
                    EnableTicketLogs = x.EnableTicketLogs,
                    DisableRounds = x.DisableRounds,
                    DisableMultipleWorkTimes = x.DisableMultipleWorkTimes,
                    ReaderIds = x.ReaderIds,
                    AcceptedFileFormats = x.AcceptedFileFormats,
                    BaseUrl = x.BaseUrl,
                    Login = x.Login,
                    Password = string.IsNullOrEmpty(x.Password) ? x.Password : "***",
                    Audience = x.Audience
                })
                .FirstOrDefaultAsync(x => x.Id == request.Id, cancellationToken);

            // Throwing here means callers always receive a brief and never null.
            if (wtic == null)
            {
                throw new NotFoundException(nameof(Domain.WorkTimeImportConfiguration), request.Id);
            }

            // A null or whitespace connection string is returned as stored.
            if (!string.IsNullOrWhiteSpace(wtic.ConnectionString))
            {
                wtic.ConnectionString = ReplaceConnectionStringPassword(wtic.ConnectionString);
            }

            return wtic;
        }
        /// <summary>
        /// Masks every occurrence of the parsed password text in the connection string. A string
        /// the builder cannot parse throws and comes back unchanged. So does a string with no
        /// password, because the builder then reports an empty password and Replace throws on an
        /// empty search value.
        /// </summary>
        private string ReplaceConnectionStringPassword(string connectionString)
        {
            try
            {
                var builder = new SqlConnectionStringBuilder(connectionString);
                return connectionString.Replace(builder.Password, "***");
            }
            catch
            {
                // If the connection string is not valid, return as-is
                return connectionString;
            }
        }    }

    /// <summary>
    /// Shape returned to callers; when set, Password and the password inside ConnectionString both
    /// read "***".
    /// </summary>
    public class WorkTimeImportConfigurationBrief
        {
            public int Id { get; set; }
            public string Description { get; set; }
            public WorkTimeImportType Type { get; set; }
            public string ConnectionString { get; set; }
            public string Sql { get; set; }
            public string FilePath { get; set; }
            public int? UserIdIndexStart { get; set; }
            public int? UserIdIndexLength { get; set; }
            public string ImportStartDate { get; set; }
            public bool EnableTicketLogs { get; set; }
            public bool AllowEmptyEntrance { get; set; }
            public bool DisableMultipleWorkTimes { get; set; }
            public bool DisableRounds { get; set; }
            public string ReaderIds { get; set; }
            public string AcceptedFileFormats { get; set; }
            public string BaseUrl { get; set; }
            public string Login { get; set; }
            public string Password { get; set; }
            public string Audience { get; set; }
        }
}
