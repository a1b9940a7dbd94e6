/*
 * Every public operation except GetOrders funnels through Post, which builds the address with Url
 * and the body with Body. GetOrders posts straight to a given path with the timesheet options.
 * PostResult and RemoveRedundantSchedules turn HttpRequestException into a failed Result, while
 * the other calls let it reach the caller. The static gate is only handed out through
 * SemaphoreSlim; no call here waits on it, so serializing ERP work is left to the callers.
 */
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.Controllers.ViewModels;
using Application.Core;
using Application.Core.Configuration;
using Application.Core.Models;
using Application.CaApplication.Imports.Dto;
using Application.CaApplication.MedicalExams;
using Application.Erp.Import;
using Domain;
using Domain.Common;
using Domain.Enums;
using Domain.Hr;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;

namespace Infrastructure.Services.Erp;

/// <summary>
/// Client of the ERP API. Every call is a POST of the company's ERP connection (SQL server,
/// database and ERP accounts) with the call's data to {ERP API path}/{Import|Export}/{operation};
/// the path is the company's ErpApiPath, or the configured LorvomexApiSettings.Path when the
/// company has none.
/// </summary>
internal sealed class ErpService : IErpService
{
    /// <summary>
    /// Passed with every request in this class, GetOrders included.
    /// </summary>
    private const int TimeoutMinutes = 360;

    // One gate for the whole process: callers that must not run ERP calls side by side share it.
    private static readonly SemaphoreSlim Gate = new(1, 1);

    private readonly IHttpClientService _httpClient;
    private readonly LorvomexApiSettings _settings;

    public ErpService(IHttpClientService httpClient, IOptions<LorvomexApiSettings> settings)
    {
        _httpClient = httpClient;
        _settings = settings.Value;
    }

    /// <summary>
    /// Returns the static gate, so every ErpService instance hands out the same semaphore with a
    /// count of one.
    /// </summary>
    public SemaphoreSlim SemaphoreSlim => Gate;

    public Task<List<WorkTimePostErpModel>> PostCalendarPatterns(Company company, List<WorkTimePostErpModel> data)
        => Post<List<WorkTimePostErpModel>>(company, "Export/CalendarPatterns", new { Data = data });

    public Task<ICollection<HrEventDefinitionResponse>> GetHrEventDefinitions(Company company)
        => Post<ICollection<HrEventDefinitionResponse>>(company, "Import/HrEventDefinitions", new { });

    /// <summary>
    /// The endpoint enum's name becomes the last path part; for example, Values gives
    /// Export/Values.
    /// </summary>
    public Task<List<HRDataResponse>> PostErpValue(Company company, List<HRData> data,
        HRComponentsValuesEndpoints endpoint = HRComponentsValuesEndpoints.Values)
        => Post<List<HRDataResponse>>(company, $"Export/{endpoint}", new { Data = data });

    /// <summary>
    /// The answer holds entries carrying the EPracownikId that was sent, which is how the export
    /// matches them back to applications.
    /// </summary>
    public Task<List<HrEventDataResponse>> PostApplications(Company company, List<HrEventData> data)
        => Post<List<HrEventDataResponse>>(company, "Export/Applications", new { Data = data });

    public Task<HrComponentImportModel> GetHrComponents(Company company)
        => Post<HrComponentImportModel>(company, "Import/HrComponents", new { });

    /// <summary>
    /// Only HTTP request failures become a failed result; other exception types still propagate.
    /// </summary>
    public Task<Result<SynchronizationModel>> GetSynchronizationModel(Company company, ICollection<string> roles)
        => PostResult<SynchronizationModel>(company, "Import/Synchronization", new { Roles = roles });

    /// <summary>
    /// A null lastSynchronization or userIds is still sent, as a null field in the body.
    /// </summary>
    public Task<List<HrComponentUserValueErpModel>> GetComponentValues(Company company, IEnumerable<int> componentIds,
        DateTime? lastSynchronization = null, List<int> userIds = null)
        => Post<List<HrComponentUserValueErpModel>>(company, "Import/HrComponentValues",
            new { ComponentIds = componentIds, LastSynchronization = lastSynchronization, UserIds = userIds });

    public Task<List<HrEventInstance>> GetHrEventInstances(Company company)
        => Post<List<HrEventInstance>>(company, "Import/HrEventInstances", new { });

    public Task<List<HrEventDataDeleteResponse>> DeleteApplications(Company company, List<HrEventDataDelete> data)
        => Post<List<HrEventDataDeleteResponse>>(company, "Export/DeleteApplications", new { Data = data });

    public Task<List<HRUcpSettlementResponse>> PostSettlements(Company company, List<HRUcpSettlement> data)
        => Post<List<HRUcpSettlementResponse>>(company, "Export/Settlements", new { Data = data });

    public Task<WorkTimePatternDefinitionResponse> GetPatternPeriodDefinitions(Company company)
        => Post<WorkTimePatternDefinitionResponse>(company, "Import/PatternPeriodDefinitions", new { });

    public Task<List<ErpWorkTimeModelResponse>> GetPatternPeriodInstances(Company company)
        => Post<List<ErpWorkTimeModelResponse>>(company, "Import/PatternPeriodInstances", new { });

    /// <summary>
    /// The company is read through the given context; FirstAsync throws when the id is unknown.
    /// </summary>
    public async Task<List<PayrollValueResponseModel>> GetPayrollValue(Guid companyId, DateTime startDate, DateTime endDate, IAppDbContext context)
    {
        var company = await context.Companies.AsNoTracking().FirstAsync(c => c.Id == companyId);
        return await Post<List<PayrollValueResponseModel>>(company, "Import/Payroll", new { StartDate = startDate, EndDate = endDate });
    }

    /// <summary>
    /// Uses neither Url nor Body. The path is taken as given, and the body carries only the
    /// timesheet SQL connection and the dates, without ERP accounts or the NIP field.
    /// </summary>
    public Task<List<DictionaryElement>> GetOrders(string path, TimesheetOrderOptions options, string startDate, string endDate)
        => _httpClient.PostAsync<List<DictionaryElement>>($"{path.TrimEnd('/')}/Import/Orders", new
        {
            Server = options.Server,
            DatabaseName = options.InitialCatalog,
            User = options.UserMsSql,
            Password = options.PasswordMsSql,
            StartDate = startDate,
            EndDate = endDate
        }, CancellationToken.None, HttpMethod.Post, TimeoutMinutes);

    /// <summary>
    /// The answer is not read; any HttpRequestException becomes a failed Result carrying its
    /// message.
    /// </summary>
    public async Task<Result> RemoveRedundantSchedules(Company company)
    {
        try
        {
            await _httpClient.PostAsync(Url(company, "Export/RemoveRedundantSchedules"), Body(company, new { }),
                CancellationToken.None, HttpMethod.Post, TimeoutMinutes);
            return Result.Success();
        }
        catch (HttpRequestException e)
        {
            return Result.Failure(e.Message);
        }
    }

    public Task<Result<List<MedicalExamImportModel>>> GetMedicalExamsAsync(Company company)
        => PostResult<List<MedicalExamImportModel>>(company, "Import/MedicalExams", new { });

    /// <summary>
    /// Only the listed item fields are sent, nested under Data; the answer is deserialized as
    /// object and dropped.
    /// </summary>
    public Task HrItemImport(Company company, UserApplicationHrItem item)
        => Post<object>(company, "Export/HrItemImport", new
        {
            Data = new
            {
                item.Id, item.UserId, item.UserApplicationId, item.GroupId, item.Value, item.DefaultValue,
                item.Comments, item.SettlementModule, item.CreatedDate
            }
        });

    public Task HrItemRemove(Company company, int itemId)
        => Post<object>(company, "Export/HrItemRemove", new { Data = new { Id = itemId } });

    /// <summary>
    /// Every typed call shares the same timeout and passes CancellationToken.None, so a caller
    /// cannot cancel it.
    /// </summary>
    private Task<T> Post<T>(Company company, string operation, object data)
        => _httpClient.PostAsync<T>(Url(company, operation), Body(company, data), CancellationToken.None, HttpMethod.Post, TimeoutMinutes);

    /// <summary>
    /// Wraps Post so that an HTTP request failure comes back as a Result failure with the exception
    /// message instead of being thrown.
    /// </summary>
    private async Task<Result<T>> PostResult<T>(Company company, string operation, object data)
    {
        try
        {
            return Result<T>.Success(await Post<T>(company, operation, data));
        }
        catch (HttpRequestException e)
        {
            return Result<T>.Failure(e.Message);
        }
    }

    private string Url(Company company, string operation)
    {
        // A blank company path falls back to the configured one. TrimEnd keeps exactly one slash,
        // so a path ending in api/ with Import/Payroll gives api/Import/Payroll.
        var path = string.IsNullOrWhiteSpace(company.ErpApiPath) ? _settings.Path : company.ErpApiPath;
        return $"{path.TrimEnd('/')}/{operation}";
    }

    /// <summary>
    /// The connection fields of the RCP export (JobManager.ExportRcp), both the SQL variant and
    /// the InsERT one, with the call's own fields beside them.
    /// </summary>
    private static Dictionary<string, object> Body(Company company, object data)
    {
        var body = new Dictionary<string, object>
        {
            ["Server"] = company.Server,
            ["DatabaseName"] = company.InitialCatalog,
            ["User"] = company.User,
            ["Password"] = company.GetMsSqlUserPassword(),
            ["UserERP"] = company.UserErp,
            ["ERPPassword"] = company.GetErpUserPassword(),
            ["ErpFilePath"] = company.ErpFilePath,
            ["APINipNumber"] = company.Nip
        };
        // Each public property of the data object is copied in by name, so a field named like a
        // connection field replaces it. For example, new { Data = data } adds one Data key beside
        // the eight connection keys.
        foreach (var property in data.GetType().GetProperties())
            body[property.Name] = property.GetValue(data);
        return body;
    }
}
