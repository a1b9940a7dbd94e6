/*
 * Repository contract for application definitions (Domain.Application) and their ApplicationBase
 * counterparts, with a cache service typed over both. Its members load entity models from
 * ApplicationBase inputs, create and find applications, and import them for a company. They also
 * check a user application request for an existing entry or an hourly restriction, list the
 * applications available to a user, propose default HR item values, list ids to skip, and get or
 * create a cancellation application.
 */
using Application.Core.Solid.Cache;
using Domain;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Domain.Common;
using Application.Controllers.Resources;
using Application.Core.Models.Dto;
using Application.Core.Repositories.Calendar;

namespace Application.Core
{
    public interface IApplicationRepository
    {
        ICacheService<Domain.Application, ApplicationBase> ApplicationCache { get; }
        Task<Domain.Application> LoadEntityModelAsync(ApplicationBase applicationBase, CancellationToken cancellationToken = default);
        Task<List<Domain.Application>> LoadEntityModelsAsync(IEnumerable<ApplicationBase> applicationBase, CancellationToken cancellationToken = default);
        Task Create(Domain.Application application);
        Task<Domain.Application> Find(int id);
        Task<bool> ImportApplications(Company company);
        /// <summary>
        /// Synchronous check over an already loaded list of UserApplicationCacheModel, taking the
        /// application id, start and end dates and user id.
        /// </summary>
        bool IsApplicationExist(List<UserApplicationCacheModel> userApplications, int applicationId, DateTime startDate,
            DateTime endDate, string userId);
        bool IsInvalidHourlyRestricted(ApplicationBase application, CreateUserApplicationResource resource);
        List<ApplicationBase> GetAvailableApplications(Guid companyId, string userId,
            bool hasAdministrationClaim = false);
        List<UserApplicationHrItemProposal> GenerateDefaultHrItemValuesProposals(int applicationId, string requestUserId);
        Task<List<int>> GetApplicationIdsToSkip(Guid companyId, CancellationToken cancellationToken = default);
        /// <summary>Pobiera lub tworzy wniosek z HrCode = CCO</summary>
        Task<Result<int>> GetOrCreateCancellationApplicationAsync(Guid companyId, CancellationToken cancellationToken = default);
    }
}
