/*
 * Holds the repository's constructor and the services and settings that every method of
 * CalendarRepository in the document shares. It also holds a few standalone helpers that count
 * users by status, decide whom a remover may act on, list a user's free days, build photo URIs and
 * seed the default summary columns. Each helper reads from the injected caches, the hub connection
 * registry or the database context. GenerateDefaultTableConfiguration is the only one that writes,
 * and it saves its own changes.
 */
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.CaApplication.Reports.Queries.GetCreateReportViewModel;
using Application.Signalr;
using Application.Core.Models;
using Application.Core.Models.Dto;
using Domain;
using Domain.CalendarConfigurations;
using Domain.Enums;
using Domain.Helpers;
using MediatR;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Configuration;
using Application.Core.Container;
using Application.Core.Email;
using Application.Core.Repositories;
using Application.Core.Repositories.Calendar;
using Application.Core.Solid.Cache;
using Application.Core.Solid.CalendarDayEntities;
using Application.DomainExtensions;
using Broker.Messages;
using Domain.Common;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Infrastructure.Repositories;

internal sealed partial class CalendarRepository : ICalendarRepository
{
    /// <summary>
    /// Built once in the constructor and kept for GetImageUri, which builds each user's photo URI
    /// from it.
    /// </summary>
    private readonly Uri _apiUriBuilder;
    /// <summary>
    /// Shared by every method here. AddToDatabaseDayPattern, AddToDatabasePeriodPattern,
    /// UpdateDayPattern and UpdatePeriodPattern only change tracked entities and leave the save to
    /// the caller, while ImportDefinitions and GenerateDefaultTableConfiguration call
    /// SaveChangesAsync themselves.
    /// </summary>
    private readonly IAppDbContext _context;
    /// <summary>
    /// In-memory user store used for lookups by id or ERP employee id, and for the recipient list
    /// of export-failure e-mails.
    /// </summary>
    private readonly ICache _cache;
    /// <summary>
    /// Keeps connections grouped by the company id as a string. It feeds the online count and the
    /// day_pattern_changed broadcast.
    /// </summary>
    private readonly IHubConnectionService _hub;
    private readonly IErpService _erpService;
    /// <summary>
    /// ImportUsersPatterns and ExportPatterns commit through CompleteAsync here instead of calling
    /// SaveChangesAsync on the context.
    /// </summary>
    private readonly IUnitOfWork _unitOfWork;
    private readonly IScheduleRepository _scheduleRepository;
    private readonly IUserRepository _userRepository;
    private readonly IUserApplicationRepository _userApplicationRepository;
    /// <summary>
    /// Provides the application, user-application and work-time caches that GetAttendanceList
    /// filters in memory instead of querying the database.
    /// </summary>
    private readonly ICacheManager _cacheManager;
    private readonly ICalendarDayService _calendarDayService;
    private readonly IEmailService _emailService;
    /// <summary>
    /// Sends the accessible-users query and the schedule export command.
    /// </summary>
    private readonly IMediator _mediator;
    private readonly ILogger<CalendarRepository>? _logger;
    /// <summary>
    /// Only its Distribution is read, by ShouldUseNewImportMethod, to choose between the
    /// command-based export and the batch export.
    /// </summary>
    private readonly ErpSystemSettings _erpSystemSettings;

    /// <summary>
    /// These strings must match the stored element names exactly, both the Polish wording and its
    /// diacritic-free variant.
    /// </summary>
    private readonly string _workPlace = "miejsce wykonywania pracy";
    /// <summary>
    /// GetElementIdsForWorkPlace looks this name up first and tries _workContractAlt only when no
    /// element matches it.
    /// </summary>
    private readonly string _workContract = "Umowa o pracę";
    private readonly string _workContractAlt = "Umowa o prace";

    /// <summary>
    /// An invalid EPracownikApiPath makes construction throw. The logger may be null when no
    /// factory is given.
    /// </summary>
    public CalendarRepository(IAppDbContext context, ILoggerFactory logger, ICache cache, IHubConnectionService hub,
        IErpService erpService, IUnitOfWork unitOfWork,
        IScheduleRepository scheduleRepository, IUserRepository userRepository,
        IUserApplicationRepository userApplicationRepository, ICacheManager cacheManager, ICalendarDayService calendarDayService,
        IEmailService emailService, IMediator mediator, IOptions<BackgroundTaskOptions> backgroundTaskOptions,
        IOptions<ErpSystemSettings> erpSystemSettingsOptions)
    {
        _context = context;
        _cache = cache;
        _hub = hub;
        _erpService = erpService;
        _unitOfWork = unitOfWork;
        _scheduleRepository = scheduleRepository;
        _userRepository = userRepository;
        _userApplicationRepository = userApplicationRepository;
        _cacheManager = cacheManager;
        _calendarDayService = calendarDayService;
        _emailService = emailService;
        _mediator = mediator;
        // Uri(string) accepts only an absolute URI. A relative or malformed path throws
        // UriFormatException, and a null path throws ArgumentNullException.
        _apiUriBuilder = new Uri(backgroundTaskOptions.Value.EPracownikApiPath);
        _erpSystemSettings = erpSystemSettingsOptions.Value;
        _logger = logger?.CreateLogger<CalendarRepository>();
    }

    /// <summary>
    /// Counts users visible to currentUser by status. Online users are excluded from active,
    /// blocked and not-logged-in, so those three never overlap with online.
    /// </summary>
    public UsersLookupResource GetUsersLookupResource(Guid companyId, string currentUser)
    {
        // Starts from every cached user of the company. The structure filter below narrows the
        // list.
        var structureUsers = _cache.GetUsersByCompany(companyId);
        // A user with several open connections appears more than once here. Contains only tests
        // membership, so no user is counted twice.
        var onlineUserIds = _hub.GetConnections(companyId.ToString()).Select(x => x.UserIdentifier).ToList();
        // Users outside the current user's structure are left out of every figure, All included.
        var allowedUserIdsByStructure = _userRepository.GetUserIdsByStructure(companyId, currentUser);
        
        var users = structureUsers.Where(x => allowedUserIdsByStructure.Contains(x.Id)).ToList();
        // All includes disabled users. Disabled users who are online also count in Online, but
        // they are never in Active, Blocked or NotLoggedIn. So All can exceed the sum of the other
        // four: with 5 users, of whom 1 is disabled and offline, the other four figures sum to at
        // most 4.
        var all = users.Count;
        var online = users.Count(x => onlineUserIds.Contains(x.Id));
        // Active means enabled, logged in at least once, not blocked and currently offline.
        var active = users.Count(x =>
            x.Disabled(companyId) is false && x.FirstLogin is not null && x.Blocked is false &&
            onlineUserIds.Contains(x.Id) is false);
        // FirstLogin is not checked here, so a blocked user who never logged in counts as Blocked
        // and not as NotLoggedIn.
        var blocked = users.Count(x =>
            x.Disabled(companyId) is false && x.Blocked &&
            onlineUserIds.Contains(x.Id) is false);
        // A user counts here only when offline, enabled, not blocked and without a first login.
        // Together with Active this splits the enabled, unblocked, offline users by whether they
        // have ever logged in.
        var notloggedIn = users.Count(x =>
            x.Disabled(companyId) is false && x.FirstLogin is null && x.Blocked is false &&
            onlineUserIds.Contains(x.Id) is false);

        return new UsersLookupResource
        {
            All = all,
            Online = online,
            Active = active,
            Blocked = blocked,
            NotLoggedIn = notloggedIn,
        };
    }



    /// <summary>
    /// The userId goes straight after the fixed photo segment, so each user gets a separate path on
    /// the same host.
    /// </summary>
    private Uri GetImageUri(string userId)
    {
        // Only host, port and scheme are taken from the configured API path. Its own path is
        // replaced.
        return new UriBuilder
        {
            Host = _apiUriBuilder.Host,
            Path = "api/applicationUser/photo/" + userId,
            Port = _apiUriBuilder.Port,
            Scheme = _apiUriBuilder.Scheme,
        }.Uri;
    }

    /// <summary>
    /// Both bounds are inclusive and compared as full DateTime values against Day. A day counts as
    /// free when its holiday, day-off or Sunday flag is set. Each matching record yields one date
    /// with its time dropped, and the read is not tracked.
    /// </summary>
    public async Task<List<DateOnly>> GetUserFreeDaysBetween(DateTime startDate, DateTime endDate, string userId, Guid companyId)
        => await _context.CalendarDays.AsNoTracking().Where(x =>
            x.UserId == userId && x.CompanyId == companyId && x.Day >= startDate && x.Day <= endDate &&
            (x.ScheduleIsHoliday || x.ScheduleIsDayOff || x.ScheduleIsSunday)
        ).Select(x => DateOnly.FromDateTime(x.Day)).ToListAsync();

    /// <summary>
    /// Admin viewers see every structure user, others only their own structure. The remover may
    /// always act on themselves.
    /// </summary>
    public bool CanRemoveUserRcp(string removerId, string userId, Guid companyId)
    {
        var companyIdAsString = companyId.ToString();
        var remover = _cache.Find(removerId);
        // This flag alone chooses between the whole-company user list and the remover's own
        // structure.
        var canView = remover.CanApplicationAdminView(companyIdAsString, _cache);
        var structure = _userRepository.BuildUserStructure(companyId, remover, true,
            true, false, false);
        // For admin viewers the set is every structure user of the company. For others it comes
        // from GetUserIds(true, true) on the structure built above.
        var structureIds = canView 
            ? _cache.GetStructureUsers(companyId).Select(c => c.Id).ToList() 
            : structure.GetUserIds(true, true);
        if (structureIds.Contains(remover.Id) is false)
            structureIds.Add(remover.Id);
        // Example: a non-admin remover whose structure holds users A and B gets true for A, B or
        // themselves, and false for any other user.
        return structureIds.Contains(userId);
    }

    /// <summary>
    /// Seeds six default summary columns, unless the company already has any configuration.
    /// </summary>
    public async Task GenerateDefaultTableConfiguration(Guid companyId)
    {
        // Any single existing row stops the seeding. A second call therefore adds nothing, and a
        // partial set is never completed here.
        if ((await _context.CalendarTableConfigurations.Where(c => c.CompanyId == companyId).ToListAsync()).Count > 0)
        {
            return;
        }

        // The Lp values run from 1 to 6 in the order the columns are created below.
        var rcp = new CalendarTableConfiguration
        {
            CompanyId = companyId, Lp = 1, Shortcut = "RCP", Description = "Przepracowanych godzin (RCP)",
            BackgroundColor = "#e6f2ff", BottomValue = CalendarTableConfigurationType.WorkTimeSum,
            TopValue = CalendarTableConfigurationType.None,
        };

        // U can collect up to three leave types as sub-applications, one for each name that is
        // found.
        var u = new CalendarTableConfiguration
        {
            CompanyId = companyId,
            Lp = 2, Shortcut = "U", Description = "Urlopy (U)", BackgroundColor = "#e6f2ff",
            BottomValue = CalendarTableConfigurationType.SelectedApplicationsSum,
            TopValue = CalendarTableConfigurationType.None,
        };

        // Leave types are matched by exact Polish name. A missing one is left out, and the column
        // stays without it.
        var application =
            await _context.Applications.FirstOrDefaultAsync(c =>
                c.Category.CompanyId == companyId && c.Name == "Urlop wypoczynkowy");
        if (application is not null)
        {
            var will = new CalendarTableConfigurationApplication { ApplicationId = application.Id };
            u.SubApplications.Add(will);
        }

        // The variable is reused, and each lookup stands alone. A miss here does not affect the
        // leave types found before or after it.
        application = await _context.Applications.FirstOrDefaultAsync(c =>
            c.Category.CompanyId == companyId && c.Name == "Urlop okolicznościowy");
        if (application is not null)
        {
            var will = new CalendarTableConfigurationApplication { ApplicationId = application.Id };
            u.SubApplications.Add(will);
        }

        application =
            await _context.Applications.FirstOrDefaultAsync(c =>
                c.Category.CompanyId == companyId && c.Name == "Urlop wypoczynkowy na żądanie");
        if (application is not null)
        {
            var will = new CalendarTableConfigurationApplication { ApplicationId = application.Id };
            u.SubApplications.Add(will);
        }

        // Ch holds at most one sub-application, the leave type named "Choroba".
        var ch = new CalendarTableConfiguration
        {
            CompanyId = companyId, Lp = 3, Shortcut = "Ch", Description = "Choroby (Ch)", BackgroundColor = "#e6f2ff",
            BottomValue = CalendarTableConfigurationType.SelectedApplicationsSum,
            TopValue = CalendarTableConfigurationType.None,
        };
        application = await _context.Applications.FirstOrDefaultAsync(c =>
            c.Category.CompanyId == companyId && c.Name == "Choroba");
        if (application is not null)
        {
            var will = new CalendarTableConfigurationApplication { ApplicationId = application.Id };
            ch.SubApplications.Add(will);
        }

        // Its SelectedColumnsSum type works from the sub-configurations added just below, not from
        // sub-applications.
        var rg = new CalendarTableConfiguration
        {
            CompanyId = companyId, Lp = 4, Shortcut = "RG", Description = "Razem zarejestrowanych godzin (RCP + U + Ch)",
            BackgroundColor = "#add8e6", BottomValue = CalendarTableConfigurationType.SelectedColumnsSum,
            TopValue = CalendarTableConfigurationType.None
        };

        // RG is the sum of RCP, U and Ch, and DP subtracts U and Ch from the norm. These refs rely
        // on the same instances being added below.
        rg.SubConfigurations.Add(new CalendarTableConfigurationRef { SubConfiguration = rcp });
        rg.SubConfigurations.Add(new CalendarTableConfigurationRef { SubConfiguration = u });
        rg.SubConfigurations.Add(new CalendarTableConfigurationRef { SubConfiguration = ch });

        // DP refers only to U and Ch. The schedule part comes from its type, not from a reference
        // to N.
        var dp = new CalendarTableConfiguration
        {
            CompanyId = companyId, Lp = 5, Shortcut = "DP", Description = "Do przepracowania godzin (N - U - Ch)",
            BackgroundColor = "#add8e6", BottomValue = CalendarTableConfigurationType.ScheduleSumMinusSelectedColumns,
            TopValue = CalendarTableConfigurationType.None,
        };
        dp.SubConfigurations.Add(new CalendarTableConfigurationRef { SubConfiguration = u });
        dp.SubConfigurations.Add(new CalendarTableConfigurationRef { SubConfiguration = ch });

        // N is the only seeded column whose TopValue is not None.
        var n = new CalendarTableConfiguration
        {
            CompanyId = companyId, Lp = 6, Shortcut = "N", Description = "Norma pracy (N)",
            BackgroundColor = "#e6f2ff", BottomValue = CalendarTableConfigurationType.WorkingTimeNorm,
            TopValue = CalendarTableConfigurationType.WorkTimeNotNegative
        };

        // These calls only start tracking each column together with its refs and sub-applications.
        // Nothing reaches the database until the save below.
        await _context.CalendarTableConfigurations.AddAsync(rcp);
        await _context.CalendarTableConfigurations.AddAsync(u);
        await _context.CalendarTableConfigurations.AddAsync(ch);
        await _context.CalendarTableConfigurations.AddAsync(rg);
        await _context.CalendarTableConfigurations.AddAsync(dp);
        await _context.CalendarTableConfigurations.AddAsync(n);

        // Everything is saved in one call, so the references between columns are stored together.
        await _context.SaveChangesAsync();
    }
}
