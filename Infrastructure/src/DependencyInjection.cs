/*
 * Registers the Infrastructure layer with the .NET service container at startup. AddInfrastructure
 * first adds framework services: the memory cache, HTTP context access and the HTTP client
 * factory. It then adds the caches and the singletons they use, followed by scoped repositories,
 * managers, services, mail and sign-in services. Last comes a typed HTTP client for the geocoding
 * broker, whose base address is read from configuration. AddSingletonFor lets one singleton answer
 * every closed form of a generic interface its class implements, so callers asking for different
 * cache or provider interfaces reach the same object.
 */
using Application.Abstractions;
using Application.CaApplication.Abstractions.Access;
using Application.CaApplication.Broker;
using Application.CaApplication.Common.Interfaces;
using Application.CaApplication.News;
using Application.CaApplication.PatternPeriods;
using Application.CaApplication.PatternPeriods.Commands.ScheduleSynchronization;
using Application.CaApplication.PushTokens;
using Application.CaApplication.Resources;
using Application.CaApplication.TimeEvents;
using Application.CaApplication.WorkingNorm;
using Application.CaInfrastructure.Services.File;
using Application.CaWebAPI.Services;
using Application.Core;
using Application.Core.BackgroundTasks;
using Application.Core.Configuration;
using Application.Core.Container;
using Application.Core.Email;
using Application.Core.Helpers;
using Application.Core.Jobs.Payroll;
using Application.Core.Messaging;
using Application.Core.Repositories;
using Application.Core.Repositories.Calendar;
using Application.Core.Repositories.Chat;
using Application.Core.Repositories.Delegation;
using Application.Core.Repositories.Dinner;
using Application.Core.Repositories.File;
using Application.Core.Repositories.Group;
using Application.Core.Repositories.Job;
using Application.Core.Repositories.Loan;
using Application.Core.Repositories.Overtimes;
using Application.Core.Repositories.Timesheet;
using Application.Core.Service;
using Application.Core.Service.Google;
using Application.Core.Service.Interceptors.Interfaces;
using Application.Core.Services;
using Application.Core.Solid.Cache;
using Application.Core.Solid.CalendarDayEntities;
using Application.Core.Solid.DynamicColumns;
using Application.Core.Solid.Guards;
using Application.Core.Solid.NightHours;
using Application.Core.Solid.UserEntities;
using Application.Core.Solid.WizardEntities;
using Application.Core.Solid.WorkTimeSchedule;
using Application.Signalr;
using Domain;
using Domain.Abstractions;
using Infrastructure.Cache;
using Infrastructure.DataProviders;
using Infrastructure.ErpSynchronization.Post;
using Infrastructure.Logging;
using Infrastructure.Managers;
using Infrastructure.Messaging;
using Infrastructure.Repositories;
using Infrastructure.Services;
using Infrastructure.Services.Auth;
using Infrastructure.Services.Erp;
using Infrastructure.Services.Mail;
using Infrastructure.Wrappers;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Infrastructure;

/// <summary>
/// Call AddInfrastructure once: a second call adds every registration again, so single resolves get
/// the later duplicate and IEnumerable resolves get both.
/// </summary>
public static class DependencyInjection
{
    /// <summary>
    /// Registers Infrastructure's classes to the interfaces they serve. Caches hold state for the
    /// whole process, so they and what they depend on are singletons; the rest live per scope.
    /// </summary>
    public static IServiceCollection AddInfrastructure(this IServiceCollection services, IConfiguration configuration)
    {
        // Registers the shared IMemoryCache singleton; AddMemoryCache only tries to add it, so
        // calling it again does not make a second one.
        services.AddMemoryCache();
        // IHttpContextAccessor is a singleton that reaches the current request through async-local
        // flow, which is why singletons may take it.
        services.AddHttpContextAccessor();
        services.AddHttpClient();

        // In-memory caches and the services they call.
        services.AddSingleton<ICache, Infrastructure.Cache.Cache>();
        services.AddSingleton<ICacheManager, CacheManager>();
        // Each cache service is built once and exposed under every closed ICacheService<,> it
        // implements; if two of these classes implemented the same closed type, a single resolve
        // would return the one registered later.
        AddSingletonFor<ApplicationCacheService>(services, typeof(ICacheService<,>));
        AddSingletonFor<UserApplicationCacheService>(services, typeof(ICacheService<,>));
        AddSingletonFor<BearerTokenBlacklistCacheService>(services, typeof(ICacheService<,>));
        AddSingletonFor<GroupCacheService>(services, typeof(ICacheService<,>));
        AddSingletonFor<ChatConversationCacheService>(services, typeof(ICacheService<,>));
        AddSingletonFor<ChatMessageCacheService>(services, typeof(ICacheService<,>));
        AddSingletonFor<WorkTimeCacheService>(services, typeof(ICacheService<,>));
        AddSingletonFor<OvertimeCacheService>(services, typeof(ICacheService<,>));
        AddSingletonFor<PayrollCacheService>(services, typeof(ICacheService<,>));
        AddSingletonFor<SettlementCacheService>(services, typeof(ICacheService<,>));
        AddSingletonFor<DinnerCacheService>(services, typeof(ICacheService<,>));
        AddSingletonFor<SettlementHrItemCacheService>(services, typeof(ICacheService<,>));
        AddSingletonFor<HrComponentCacheService>(services, typeof(ICacheService<,>));
        AddSingletonFor<NightHourCacheService>(services, typeof(ICacheService<,>));
        AddSingletonFor<ExportedNightHoursCacheService>(services, typeof(ICacheService<,>));
        AddSingletonFor<NightHoursConfigurationCacheService>(services, typeof(ICacheService<,>));
        // A singleton, so enqueue, progress and remove calls from different requests all reach the
        // same queue object.
        services.AddSingleton<IPayrollJobQueueCache, PayrollQueueCache>();
        services.AddSingleton<IQrLoginCodeStore, QrLoginCodeStore>();
        services.AddSingleton<ISignalRService, SignalRService>();
        // Each provider is served for every IDataProvider<T> it implements; the scoped
        // IDataProvider<CalendarDay> below is a separate entry, and if one of these also
        // implemented that type, a single resolve would get whichever was registered last.
        AddSingletonFor<ApplicationCacheProvider>(services, typeof(IDataProvider<>));
        AddSingletonFor<UserApplicationCacheProvider>(services, typeof(IDataProvider<>));
        AddSingletonFor<UserDataProvider>(services, typeof(IDataProvider<>));
        AddSingletonFor<WorkTimeCacheProvider>(services, typeof(IDataProvider<>));
        // Anything these singletons take in their constructors must be a singleton too: a scoped
        // dependency would be held for the life of the process, and scope validation, when the
        // host enables it, rejects that at resolve time.
        services.AddSingleton<IUserService, UserService>();
        services.AddSingleton<IUserTimeEventService, UserTimeEventService>();
        services.AddSingleton<IDateTime, DateTimeService>();
        services.AddSingleton<IDelegationCacheService, DelegationCacheService>();
        // One queue instance is shared by every scope, so work enqueued during one request is
        // visible to whatever later resolves the queue.
        services.AddSingleton<IBackgroundTaskQueue, BackgroundTaskQueue>();

        // Repositories.
        services.AddScoped<IDataProvider<CalendarDay>, ScheduleDataProvider>();
        // Scoped: within one scope every resolve returns the same instance, and a new scope gets
        // new ones; none of these may be injected into the singletons above.
        services.AddScoped<IApplicationCategoryRepository, ApplicationCategoryRepository>();
        services.AddScoped<IApplicationRepository, ApplicationRepository>();
        services.AddScoped<IApplicationRoleRepository, ApplicationRoleRepository>();
        services.AddScoped<IApplicationUserRepository, ApplicationUserRepository>();
        services.AddScoped<ICalendarDayRepository, CalendarDayRepository>();
        services.AddScoped<ICalendarRepository, CalendarRepository>();
        services.AddScoped<ICloudRepository, CloudRepository>();
        services.AddScoped<ICompanyRepository, CompanyRepository>();
        services.AddScoped<IDelegationRepository, DelegationRepository>();
        services.AddScoped<IDinnerRepository, DinnerRepository>();
        services.AddScoped<IGroupRepository, GroupRepository>();
        services.AddScoped<IHrComponentRepository, HrComponentRepository>();
        services.AddScoped<IHrRoundingRepository, HrRoundingRepository>();
        services.AddScoped<ILoanRepository, LoanRepository>();
        services.AddScoped<ILogRepository, LogRepository>();
        services.AddScoped<INewsRepository, NewsRepository>();
        services.AddScoped<IImportRepository, ImportRepository>();
        services.AddScoped<IPayrollRepository, PayrollRepository>();
        services.AddScoped<IScheduleRepository, ScheduleRepository>();
        services.AddScoped<ISecurityRepository, SecurityRepository>();
        services.AddScoped<ITimesheetRepository, TimesheetRepository>();
        services.AddScoped<IUserApplicationRepository, UserApplicationRepository>();
        services.AddScoped<IUserRepository, UserRepository>();
        services.AddScoped<IWorkTimeRepository, WorkTimeRepository>();
        services.AddScoped<IWorkTimeScheduleConfigurationRepository, WorkTimeScheduleConfigurationRepository>();
        services.AddScoped<IWorkTimeScheduleRepository, WorkTimeScheduleRepository>();
        services.AddScoped<ITranslateRepository, Infrastructure.Translate.TranslateRepository>();
        services.AddScoped<IRepositoryWrapper, RepositoryWrapper>();
        services.AddScoped<IUnitOfWork, UnitOfWork>();

        // Managers.
        services.AddScoped<IBackgroundWorkTimeManager, BackgroundWorkTimeManager>();
        // The only singleton among the managers; like the caches it lives for the whole process
        // and must not take the scoped repositories or services.
        services.AddSingleton<ICacheSettingsManager, CacheSettingsManager>();
        services.AddScoped<ICalendarEventConflictManager, CalendarEventConflictManager>();
        services.AddScoped<IChatManager, ChatManager>();
        services.AddScoped<IGroupManager, GroupManager>();
        services.AddScoped<IJobQueueManager, JobQueueManager>();
        services.AddScoped<INightHoursManager, NightHoursManager>();
        services.AddScoped<IOvertimeManager, OvertimeManager>();
        services.AddScoped<IServiceManager, ServiceManager>();
        services.AddScoped<IWizardManager, WizardManager>();
        services.AddScoped<IWorkTimeScheduleDxManager, Infrastructure.DevExtreme.WorkTimeScheduleDxManager>();

        // Services.
        services.AddScoped<IAcceptanceService, AcceptanceService>();
        services.AddScoped<Application.Applications.Services.IApplicationTypeMarkService, ApplicationTypeMarkService>();
        services.AddScoped<IAccessService, AccessService>();
        services.AddScoped<IApplicationNotificationService, ApplicationNotificationService>();
        services.AddScoped<IBonusWorkflowPermissionService, BonusWorkflowPermissionService>();
        services.AddScoped<IBrokerClientService, BrokerClientService>();
        services.AddScoped<ICalendarDayService, CalendarDayService>();
        services.AddScoped<ICurrentUserService, CurrentUserService>();
        services.AddScoped<IDomainAuthService, WindowsDomainAuthService>();
        services.AddScoped<IDxFilterService, DxFilterService>();
        services.AddScoped<IExportSchedulesService, ExportSchedulesService>();
        services.AddScoped<IExportService, ExportService>();
        services.AddScoped<IFileService, FileService>();
        services.AddScoped<IGusService, GusService>();
        services.AddScoped<IHtmlImageService, HtmlImageService>();
        services.AddScoped<IHttpClientService, Infrastructure.HttpClient.HttpClientService>();
        services.AddScoped<ILicenseService, LicenseService>();
        services.AddScoped<IMyDynamicObjectService, MyDynamicObjectService>();
        services.AddScoped<INotificationService, NotificationService>();
        services.AddScoped<IParadoxReaderService, ParadoxReaderService>();
        services.AddScoped<IPatternPeriodService, PatternPeriodService>();
        services.AddScoped<IPushTokenService, PushTokenService>();
        services.AddScoped<IResourceService, ResourceService>();
        services.AddScoped<IRoundingOptionsProvider, RoundingOptionsProvider>();
        services.AddScoped<IScheduleService, ScheduleService>();
        services.AddScoped<IUserApplicationOvertimeService, UserApplicationOvertimeService>();
        services.AddScoped<IUserPhotoService, UserPhotoService>();
        services.AddScoped<IVDeskDelegationSyncService, VDeskDelegationSyncService>();
        services.AddScoped<IWorkTimeService, Infrastructure.Core.Repositories.Calendar.WorkTimeService>();
        services.AddScoped<IWorkingNormService, Infrastructure.CaApplication.WorkingNorm.WorkingNormService>();
        services.AddScoped<IGuard, Infrastructure.Security.Guard>();
        services.AddScoped<ISepLogger, SepLogger>();
        // Registered twice: IEnumerable<IPostSyncHandler> yields both handlers in this order,
        // while a single IPostSyncHandler resolves to the last one,
        // UserApplicationErpDuplicatesHandler.
        services.AddScoped<IPostSyncHandler, SynchronizationNotificationHandler>();
        services.AddScoped<IPostSyncHandler, UserApplicationErpDuplicatesHandler>();
        services.AddScoped<IErpSyncInterceptor, Infrastructure.ErpSynchronization.ErpSyncInterceptor>();

        // Mail, sign-in and outside hosts.
        services.AddScoped<IEmailService, EmailService>();
        services.AddScoped<IOAuth2EmailSender, Infrastructure.Azure.GraphEmailSender>();
        services.AddScoped<IOAuth2TokenProvider, OAuth2TokenProvider>();
        services.AddScoped<IGoogleAuthService, GoogleAuthService>();
        services.AddScoped<IAzureAdTokenValidationService, AzureAdTokenValidationService>();
        services.AddScoped<IErpService, ErpService>();
        services.AddScoped<IBrokerTransport, RealBrokerTransport>();
        services.AddScoped<IMessagingExchangeService, MessagingExchangeService>();
        services.AddScoped<IOutboxProcessor, OutboxProcessor>();
        services.AddScoped<IOutboxWriter, OutboxWriter>();
        services.AddScoped<IInboxProcessor, InboxProcessor>();
        // The broker is reached as the other broker calls reach it: http only for the internal test.
        var brokerHost = configuration[$"{nameof(BackgroundTaskOptions)}:{nameof(BackgroundTaskOptions.BrokerHost)}"];
        // The key reads as "BackgroundTaskOptions:InternalBrokerTest"; GetValue<bool> gives false
        // when it is missing, so https is the default and only an explicit true picks http.
        var brokerScheme = configuration.GetValue<bool>($"{nameof(BackgroundTaskOptions)}:{nameof(BackgroundTaskOptions.InternalBrokerTest)}") ? "http" : "https";
        services.AddHttpClient<IGeocodingBrokerClient, GeocodingBrokerClient>(client => client.BaseAddress = new Uri($"{brokerScheme}://{brokerHost}"));

        // Returning the collection lets startup chain further registrations after
        // AddInfrastructure.
        return services;
    }

    /// <summary>
    /// One instance serves every closed form of the generic interface that the class implements.
    /// </summary>
    private static void AddSingletonFor<TImplementation>(IServiceCollection services, Type genericInterface) where TImplementation : class
    {
        // The concrete class is registered first so that the interface factories below all resolve
        // this one registration, building the instance once on first use, whichever interface asks
        // first.
        services.AddSingleton<TImplementation>();
        // GetInterfaces includes inherited interfaces, and matching by generic definition means
        // genericInterface must be the open type such as ICacheService<,>; a class implementing
        // ICacheService<A,B> and ICacheService<C,D> gets two entries sharing one object, and one
        // implementing neither gets only its concrete registration, without error.
        foreach (var service in typeof(TImplementation).GetInterfaces().Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == genericInterface))
            services.AddSingleton(service, provider => provider.GetRequiredService<TImplementation>());
    }
}
