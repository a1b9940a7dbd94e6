/*
 * Repository contract for companies: add a company, find one by string id (relations included by
 * default), list all, and get the administration company. It also covers license upload and the
 * eBOK license update, the worker role, synchronization through a hub service, and getting,
 * loading and reloading the info structure and contact module. Its remaining members regenerate
 * first passwords and return RCP colors.
 */
using Application.Controllers.Resources;
using Application.Controllers.ViewModels;
using Application.Signalr;
using Domain;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Domain.Common;

namespace Application.Core
{
    public interface ICompanyRepository
    {
        Task ClearHrComponentsSynchronizationDate(Guid companyId);
        Task UploadLicense(Microsoft.AspNetCore.Http.IFormFile file, Guid companyId, string userId);
        Task<ApplicationRole> GetWorkerRole(Guid companyId);
        Task<bool> Synchronization(SynchronizationModel model, Company company, ApplicationUser currentUser, IAppHubService hub);
        Task AddAsync(Company company);
        Task<Company> FindByIdAsync(string id, bool includeRelations = true);
        Task<Company[]> GetAllAsync();
        Task<InfoStructureAndContacModule> GetInfoStructureAndContacModule(string companyId);
        Task<InfoStructureAndContacModule> LoadInfoStructureAndContacModule(string companyId);
        Task<Company> GetAdministration();
        Task ReloadStructureAndContactModuleCache(string companyId);
        Task<bool> RegenerateFirstPassword(List<string> userIds, Guid companyId);
        /// <summary>
        /// Returns the value string paired with a nullable HasLicense flag.
        /// </summary>
        Task<(string Value, bool? HasLicense)> UpdateLicenseEBok(string param);
        Task<Application.CaApplication.Companies.CompanyRcpColorDto[]> GetCompanyRcpColors(Guid companyId);
    }
}
