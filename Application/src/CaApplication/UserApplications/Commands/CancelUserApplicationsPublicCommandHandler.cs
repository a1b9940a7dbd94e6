/*
 * Cancels a batch of applications belonging to the current user's company. It loads the matching
 * rows in one query and skips any id that is not found or is already accepted or canceled. Each
 * remaining application is cancelled through the repository, and cancellation emails are requested
 * for it. All changes are committed in one unit-of-work call, and only then is a balance update
 * command sent for each application whose cancel call returned true. Any exception is logged and
 * returned as a failure result instead of being rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Application.Abstractions;
using Application.CaApplication.UserApplications.Commands.UserApplicationUpdateBalance;
using Application.Core;
using Application.Core.Repositories;
using Application.Core.Solid.Cache;
using Domain;
using Domain.Common;
using Domain.Enums;
using Domain.TempAbstractions.Messaging;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Application.CaApplication.UserApplications.Commands
{
    public sealed class CancelUserApplicationsPublicCommandHandler
        : ICommandHandler<CancelUserApplicationsPublicCommand>
    {
        private readonly IAppDbContext context;
        private readonly IUnitOfWork unitOfWork;
        private readonly ICurrentUserService currentUserService;
        private readonly IUserApplicationRepository userApplicationRepository;
        private readonly ICacheService<Domain.Application, ApplicationBase> applicationCache;
        private readonly ISender sender;
        private readonly ILogger<CancelUserApplicationsPublicCommandHandler> logger;

        public CancelUserApplicationsPublicCommandHandler(
            IAppDbContext context,
            IUnitOfWork unitOfWork,
            ICurrentUserService currentUserService,
            IUserApplicationRepository userApplicationRepository,
            ICacheService<Domain.Application, ApplicationBase> applicationCache,
            ISender sender,
            ILogger<CancelUserApplicationsPublicCommandHandler> logger)
        {
            this.context = context;
            this.unitOfWork = unitOfWork;
            this.currentUserService = currentUserService;
            this.userApplicationRepository = userApplicationRepository;
            this.applicationCache = applicationCache;
            this.sender = sender;
            this.logger = logger;
        }

        public async Task<Result> Handle(
            CancelUserApplicationsPublicCommand request,
            CancellationToken cancellationToken)
        {
            // The time is captured once, before any work, so the single commit below receives one
            // timestamp for the whole batch.
            var now = DateTime.Now;

            // A null request or an empty id list fails at once, before the current user is
            // resolved or anything is loaded.
            if (request?.Ids == null || request.Ids.Count == 0)
            {
                return Result.Failure("No ids provided.");
            }

            try
            {
                // If this throws, the catch block below turns the exception into a failure result,
                // so the caller never sees the exception.
                var (companyId, userLogin) = currentUserService.GetCompanyAndUserIdOrThrow();
                // Duplicate ids are removed so each application is processed once; for example,
                // [5, 5, 7] becomes [5, 7].
                var ids = request.Ids.Distinct().ToList();

                // The company filter means ids belonging to another company never reach the
                // dictionary and are skipped like unknown ids.
                var appDict = await context.UserApplications
                    .Where(a => a.CompanyId == companyId && ids.Contains(a.Id))
                    .ToDictionaryAsync(a => a.Id, cancellationToken);

                var canceledIds = new List<int>();

                foreach (var id in ids)
                {
                    if (!appDict.TryGetValue(id, out var application))
                    {
                        continue;
                    }

                    var status = application.Status;
                    if (status == ApplicationStatus.Zaakceptowany || status == ApplicationStatus.Anulowany)
                    {
                        continue;
                    }

                    // First throws if the application's definition is missing from the cache;
                    // control then jumps to the catch block before CompleteAsync, so nothing in
                    // this batch is committed.
                    var applicationRecord = applicationCache.GetCache().First(c => c.Id == application.ApplicationId);

                    var cancelResult = await userApplicationRepository.Cancel(
                        application: application,
                        acceptancePerson: userLogin,
                        note: null);

                    if (cancelResult)
                    {
                        canceledIds.Add(application.Id);
                    }

                    userApplicationRepository.SendEmails(
                        application: application,
                        definition: applicationRecord,
                        note: null,
                        periodic: false,
                        types: new[] { UserApplicationEmailType.Canceled });
                }

                // There is one commit for every cancellation in the loop, and the balance commands
                // below run only after it returns.
                await unitOfWork.CompleteAsync(now, cancellationToken, CacheType.ApplicationCache);

                // Only ids whose Cancel call returned true get a balance update.
                foreach (var id in canceledIds)
                {
                    await sender.Send(new UserApplicationUpdateBalanceCommand(id), cancellationToken);
                }

                return Result.Success();
            }
            catch (Exception exception)
            {
                // The raw request ids are logged, including any duplicates.
                logger.LogError(exception,
                    "Error during user cancel applications (ids: {Ids})", string.Join(",", request.Ids ?? new List<int>()));
                return Result.Failure("Unexpected error during cancellation.");
            }
        }
    }
}
