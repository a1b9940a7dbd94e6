/*
 * Contract for exchanging data with a company's ERP. It posts calendar patterns, HR values,
 * applications, settlements and HR items, and deletes applications. It reads HR event definitions
 * and instances, HR components and their values, pattern period definitions and instances, payroll
 * values, orders, medical exams and a synchronization model. Most methods take the Company and
 * asynchronously return its response models.
 */
using Application.Controllers.Resources;
using Application.Controllers.ViewModels;
using Application.Core.Configuration;
using Application.Core.Models;
using Application.CaApplication.Imports.Dto;
using Application.CaApplication.MedicalExams;
using Application.Erp.Import;
using Application.Signalr;
using Domain;
using Domain.Common;
using Domain.Enums;
using Domain.Hr;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Application.Core
{
    public interface IErpService
    {
        /// <summary>
        /// Exposes one SemaphoreSlim instance as a property; any caller that acquires it must
        /// release it.
        /// </summary>
        SemaphoreSlim SemaphoreSlim { get; }
        Task<List<WorkTimePostErpModel>> PostCalendarPatterns(Company company, List<WorkTimePostErpModel> data);
        Task<ICollection<HrEventDefinitionResponse>> GetHrEventDefinitions(Company company);
        /// <summary>
        /// endpoint defaults to HRComponentsValuesEndpoints.Values when omitted.
        /// </summary>
        Task<List<HRDataResponse>> PostErpValue(Company company, List<HRData> data,
            HRComponentsValuesEndpoints endpoint = HRComponentsValuesEndpoints.Values);
        Task<List<HrEventDataResponse>> PostApplications(Company company, List<HrEventData> data);
        Task<HrComponentImportModel> GetHrComponents(Company company);
        Task<Result<SynchronizationModel>> GetSynchronizationModel(Company company, ICollection<string> roles);
        
        /// <summary>
        /// Both filters are optional and null by default.
        /// </summary>
        Task<List<HrComponentUserValueErpModel>> GetComponentValues(Company company, IEnumerable<int> componentIds,
            DateTime? lastSynchronization = null, List<int> userIds = null);
        Task<List<HrEventInstance>> GetHrEventInstances(Company company);
        Task<List<HrEventDataDeleteResponse>> DeleteApplications(Company company, List<HrEventDataDelete> data);
        Task<List<HRUcpSettlementResponse>> PostSettlements(Company company, List<HRUcpSettlement> data);
        Task<WorkTimePatternDefinitionResponse> GetPatternPeriodDefinitions(Company company);
        Task<List<ErpWorkTimeModelResponse>> GetPatternPeriodInstances(Company company);
        /// <summary>
        /// Unlike the neighbouring methods, this takes a company id and an IAppDbContext instead of
        /// a Company, along with a start and end date.
        /// </summary>
        Task<List<PayrollValueResponseModel>> GetPayrollValue(Guid companyId, DateTime startDate, DateTime endDate, Application.Abstractions.IAppDbContext context);
        /// <summary>
        /// Takes a path, options and string dates, not a Company.
        /// </summary>
        Task<List<DictionaryElement>> GetOrders(string path, TimesheetOrderOptions options, string startDate, string endDate);
        Task<Result> RemoveRedundantSchedules(Company company);
        Task<Result<List<MedicalExamImportModel>>> GetMedicalExamsAsync(Company company);
        Task HrItemImport(Company company, UserApplicationHrItem item);
        Task HrItemRemove(Company company, int itemId);
    }
}
