/*
 * Gives callers one object through which several repositories are reached and through which
 * pending work is committed via the unit of work. Most dependencies arrive through the
 * constructor. Several repository properties instead resolve their implementation from the service
 * provider on first access and keep it in a field for the rest of this wrapper's life.
 * ApplicationCategory is constructed directly over the context this wrapper holds, and Commit is
 * the single step that asks the unit of work to complete.
 */
using Application.Abstractions;
using Application.Core;
using Application.Core.Configuration;
using Application.Core.Repositories;
using Application.Core.Repositories.Calendar;
using Application.Core.Repositories.Group;
using Application.Core.Repositories.Settlement;
using Application.Core.Solid.Cache;
using Application.Core.Solid.CalendarDayEntities;
using Application.CaApplication.Abstractions.Access;
using Application.CaApplication.News;
using Application.Signalr;
using AutoMapper;
using Domain;
using MediatR;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Infrastructure.Repositories;

namespace Infrastructure.Wrappers;

internal sealed class RepositoryWrapper : IRepositoryWrapper
{
    private readonly IAppDbContext _context;
    private readonly IUnitOfWork _unitOfWork;
    /// <summary>
    /// Stays null until Log is first read, then holds the resolved repository.
    /// </summary>
    private ILogRepository _logRepository;
    /// <summary>
    /// Set in the constructor, so News normally returns the injected instance and resolves from the
    /// provider only if that instance was null.
    /// </summary>
    private INewsRepository? _newsRepository;
    /// <summary>
    /// Backs the User property and is filled lazily. It is separate from _userRepository, which
    /// holds the instance passed to the constructor.
    /// </summary>
    private IUserRepository? _user;
    private IUserApplicationRepository? _userApplicationRepository;
    private IApplicationCategoryRepository? _applicationCategory;
    private readonly IHubConnectionService _hub;
    private readonly IMapper _mapper;
    private readonly ISender _sender;
    private readonly IUserRepository _userRepository;
    private readonly ICacheService<Domain.Application, ApplicationBase> _applicationCache;
    private readonly ICacheService<UserApplication, UserApplicationCacheModel> _userApplicationCache;
    private readonly IOptionsSnapshot<LorvomexApiSettings> _options;
    private readonly IScheduleRepository _scheduleRepository;
    private readonly ICacheService<UserApplicationHrItem, SettlementHrItemCacheModel> _settlementHrItemCache;
    private readonly ICacheManager _cacheManager;
    private readonly ICalendarEventConflictManager _conflictManager;
    private readonly ICalendarDayService _calendarDayService;
    private readonly ICacheService<Group, GroupCacheModel> _groupCacheService;
    private readonly ICurrentUserService _currentUserService;
    private readonly IServiceScopeFactory _scopeFactory;
    private readonly IServiceProvider _serviceProvider;
    private readonly IAccessService _accessService;


    public RepositoryWrapper(IAppDbContext context,
        IUnitOfWork unitOfWork,
        ILoggerFactory logger,
        IErpService erp,
        IHubConnectionService hub,
        IMapper mapper,
        IUserRepository userRepository,
        ICacheService<Domain.Application, ApplicationBase> applicationCache,
        ICacheService<UserApplication, UserApplicationCacheModel> userApplicationCache,
        IOptionsSnapshot<LorvomexApiSettings> options,
        IScheduleRepository scheduleRepository,
        ICacheService<UserApplicationHrItem, SettlementHrItemCacheModel> settlementHrItemCache,
        ICacheManager cacheManager,
        ICalendarEventConflictManager conflictManager,
        ICalendarDayService calendarDayService,
        ICurrentUserService currentUserService,
        INewsRepository newsRepository,
        IServiceScopeFactory scopeFactory,
        IServiceProvider serviceProvider,
        ICacheService<Group, GroupCacheModel> groupCacheService,
        IAccessService accessService,
        ISender sender)
    {
        _mapper = mapper;
        _userRepository = userRepository;
        _applicationCache = applicationCache;
        _userApplicationCache = userApplicationCache;
        _options = options;
        _scheduleRepository = scheduleRepository;
        _settlementHrItemCache = settlementHrItemCache;
        _cacheManager = cacheManager;
        _conflictManager = conflictManager;
        _calendarDayService = calendarDayService;
        _currentUserService = currentUserService;
        _newsRepository = newsRepository;

        _scopeFactory = scopeFactory;
        _serviceProvider = serviceProvider;
        _groupCacheService = groupCacheService;
        _accessService = accessService;
        _sender = sender;

        _hub = hub;
        _context = context;
        _unitOfWork = unitOfWork;
    }

    public async Task Commit()
    {
        // Callers await this after changing data through the repositories; what gets persisted is
        // decided by the unit of work's CompleteAsync.
        await _unitOfWork.CompleteAsync();
    }



    /// <summary>
    /// The ??= operator resolves from the provider the first time and returns the cached instance
    /// afterwards; GetRequiredService throws if no ILogRepository is registered.
    /// </summary>
    public ILogRepository Log => _logRepository ??= _serviceProvider.GetRequiredService<ILogRepository>();

    public INewsRepository News => _newsRepository ??= _serviceProvider.GetRequiredService<INewsRepository>();
    public IUserRepository User => _user ??= _serviceProvider.GetRequiredService<IUserRepository>();
    /// <summary>
    /// Follows the same lazy pattern: the first read resolves the repository and later reads reuse
    /// it.
    /// </summary>
    public IUserApplicationRepository UserApplication => _userApplicationRepository ??= _serviceProvider.GetRequiredService<IUserApplicationRepository>();

    /// <summary>
    /// Built with new rather than taken from the container, so it receives exactly this wrapper's
    /// context and no other dependencies.
    /// </summary>
    public IApplicationCategoryRepository ApplicationCategory => _applicationCategory ??= new ApplicationCategoryRepository(_context);
}
