using Application.Abstractions;
using Application.CaApplication.Abstractions.Access;
using Application.CaApplication.Broker;
using Application.CaApplication.Common.Interfaces;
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
using Domain.ModelsCache;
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
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;

namespace Infrastructure;

public static class ConfigureServices
{
    /// <summary>
    /// Registers Infrastructure's classes to the interfaces they serve. Caches hold state for the
    /// whole process, so they and what they depend on are singletons; the rest live per scope.
    /// </summary>
    public static IServiceCollection AddInfrastructure(this IServiceCollection services)
    {
        services.AddMemoryCache();
        services.AddHttpContextAccessor();
        services.AddHttpClient();

        // In-memory caches and the services they call.
        services.AddSingleton<ICache, Infrastructure.Cache.Cache>();
        services.AddSingleton<ICacheManager, CacheManager>();
        services.AddSingleton<ICacheService<Domain.Application, ApplicationBase>, ApplicationCacheService>();
        services.AddSingleton<ICacheService<UserApplication, UserApplicationCacheModel>, UserApplicationCacheService>();
        services.AddSingleton<ICacheService<BearerTokenBlacklist, BearerTokenBlacklistCacheModel>, BearerTokenBlacklistCacheService>();
        services.AddSingleton<ICacheService<Group, GroupCacheModel>, GroupCacheService>();
        services.AddSingleton<ICacheService<ChatConversation, ChatConversationCacheModel>, ChatConversationCacheService>();
        services.AddSingleton<ICacheService<ChatMessage, ChatMessageCacheModel>, ChatMessageCacheService>();
        services.AddSingleton<ICacheService<WorkTime, WorkTimeCacheModel>, WorkTimeCacheService>();
        services.AddSingleton<ICacheService<OvertimeSummary, OvertimeSummaryCacheModel>, OvertimeCacheService>();
        services.AddSingleton<ICacheService<PayrollValue, PayrollValueCacheModel>, PayrollCacheService>();
        services.AddSingleton<ICacheService<Settlement, SettlementCacheModel>, SettlementCacheService>();
        services.AddSingleton<ICacheService<Dinner, DinnerCacheModel>, DinnerCacheService>();
        services.AddSingleton<ICacheService<UserApplicationHrItem, SettlementHrItemCacheModel>, SettlementHrItemCacheService>();
        services.AddSingleton<ICacheService<HrComponentModel, HrComponentCacheModel>, HrComponentCacheService>();
        services.AddSingleton<ICacheService<WorkTimeCacheModel, NightHourCacheModel>, NightHourCacheService>();
        services.AddSingleton<ICacheService<WorkTimeExportedNightHours, ExportedNightHoursCacheModel>, ExportedNightHoursCacheService>();
        services.AddSingleton<ICacheService<Company, NightHoursConfigurationCacheModel>, NightHoursConfigurationCacheService>();
        services.AddSingleton<IPayrollJobQueueCache, PayrollQueueCache>();
        services.AddSingleton<IQrLoginCodeStore, QrLoginCodeStore>();
        services.AddSingleton<ISignalRService, SignalRService>();
        services.AddSingleton<IDataProvider<ApplicationBase>, ApplicationCacheProvider>();
        services.AddSingleton<IDataProvider<CalendarDay>, ScheduleDataProvider>();
        services.AddSingleton<IDataProvider<UserApplicationCacheModel>, UserApplicationCacheProvider>();
        services.AddSingleton<IDataProvider<CacheUser>, UserDataProvider>();
        services.AddSingleton<IDataProvider<WorkTimeCacheModel>, WorkTimeCacheProvider>();
        services.AddSingleton<IUserService, UserService>();
        services.AddSingleton<IUserTimeEventService, UserTimeEventService>();
        services.AddSingleton<IDateTime, DateTimeService>();

        // Repositories.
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

        // Managers.
        services.AddScoped<IBackgroundWorkTimeManager, BackgroundWorkTimeManager>();
        services.AddScoped<ICacheSettingsManager, CacheSettingsManager>();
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
        services.AddScoped<IAccessService, AccessService>();
        services.AddScoped<IApplicationNotificationService, ApplicationNotificationService>();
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
        services.AddScoped<IPostSyncHandler, SynchronizationNotificationHandler>();
        services.AddScoped<IPostSyncHandler, UserApplicationErpDuplicatesHandler>();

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
        // The broker is reached as the other broker calls reach it: http only for the internal test.
        services.AddHttpClient<IGeocodingBrokerClient, GeocodingBrokerClient>((sp, client) =>
        {
            var options = sp.GetRequiredService<IOptions<BackgroundTaskOptions>>().Value;
            client.BaseAddress = new Uri($"{(options.InternalBrokerTest ? "http" : "https")}://{options.BrokerHost}");
        });

        return services;
    }
}
