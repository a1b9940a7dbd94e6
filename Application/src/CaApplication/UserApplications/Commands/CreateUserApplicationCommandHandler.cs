/*
 * Handles the command that creates one employee application (a leave, delegation, bonus, resource
 * or similar request) from a submitted model, checked against a cached application definition.
 * Handle validates the start date, definition, access rights and resource operation type, then
 * creates either a single application or one per day of a periodic hourly request, all sharing one
 * period id. CreateUserApplicationWithChildren also creates linked child applications for related
 * definitions in companies the owner belongs to. CreateUserApplication builds and commits each
 * entity, then refreshes caches, delegation state, overtime data and balances, and notifies
 * connected clients over SignalR. The HR item proposals from the request are kept in instance
 * state between Handle and CreateUserApplication.
 */
using Application.Abstractions;
using Application.Controllers;
using Application.Controllers.ViewModels;
using Application.Controllers.Resources;
using Application.CaApplication.Common.Exceptions;
using Application.CaApplication.UserApplicationDelegationAdvancePayments.Commands.CreateUserApplicationDelegationAdvancePayment;
using Application.CaApplication.UserApplications.Commands.UserApplicationUpdateBalance;
using Application.Core;
using Application.Core.Container;
using Application.Core.Exceptions;
using Application.Core.Helpers;
using Application.Core.Models;
using Application.Core.Models.Dto;
using Application.Core.Repositories.Calendar;
using Application.Core.Repositories.Delegation;
using Application.Core.Repositories.Loan;
using Application.Core.Repositories.Overtimes;
using Application.Core.Repositories.Settlement;
using Application.Core.Solid.Cache;
using Application.DomainExtensions;
using Application.Extensions;
using Application.Signalr;
using Domain.Abstractions;
using Domain;
using Domain.BonusWorkflow;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using Domain.ToRemove.ResourceCommands;
using MediatR;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.SignalR;
using Microsoft.EntityFrameworkCore;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Domain.Resources;
using Domain.UserApplications;
using System.Text.Json;
using Application.CaApplication.Resources.Queries;
using Application.CaApplication.Resources.DTO;
using Application.CaApplication.UserApplications.Deputies;

namespace Application.CaApplication.UserApplications.Commands
{
    /// <summary>
    /// Handle is the only public entry point. Every private method below is reached from it,
    /// directly or through CreateUserApplicationWithChildren.
    /// </summary>
    public sealed class CreateUserApplicationCommandHandler: IRequestHandler<CreateUserApplicationCommand, Result<List<AfterCreateUserApplication>>>
    {
        private readonly ICurrentUserService _currentUserService;
        private readonly IAppDbContext _context;
        private readonly IDateTime _dateTime;
        private readonly ICacheService<Domain.Application,ApplicationBase> _applicationCache;
        private readonly IApplicationRepository _applicationRepository;
        private readonly ICalendarRepository _calendarRepository;
        private readonly ILogger<CreateUserApplicationCommandHandler> _logger;
        private readonly ICache _cache;
        private readonly IUserApplicationRepository _userApplicationRepository;
        private readonly IDelegationRepository _delegationRepository;
        private readonly IRepositoryWrapper _repository;
        private readonly ICacheService<Domain.Settlement, SettlementCacheModel> _settlementCache;
        private readonly ICacheService<Domain.WorkTime, WorkTimeCacheModel> _workTimeCache;
        private readonly ICacheService<Domain.UserApplication, UserApplicationCacheModel> _userApplicationCache;
        private readonly ICacheManager _cacheManager;
        private readonly IHubConnectionService _hub;
        private readonly IDelegationCacheService _delegationCacheService;
        private readonly IOvertimeManager _overtimeManager;
        private readonly IApplicationUserRepository _applicationUserRepository;
        private readonly IUserRepository _userRepository;
        private readonly ILoanRepository _loanRepository;
        private readonly ISender _sender;
        private readonly IUserApplicationDeputyPolicy _deputyPolicy;

        /// <summary>
        /// Used as the error text for any exception in the periodic loop that is not a
        /// UserApplicationException, and compared against to decide whether that failure gets
        /// logged.
        /// </summary>
        private const string UnknownError = "Nienznany błąd";

        /// <summary>
        /// Handle fills this from the request before anything else, and CreateUserApplication reads
        /// it only when the definition uses HR item range mode. It is the only field that carries
        /// request data between methods.
        /// </summary>
        private readonly List<UserApplicationHrItemProposal> _hrItemProposals;

        #region No regions (sections in classes are easy to read) - prefer subclasses
        public CreateUserApplicationCommandHandler(
            ICurrentUserService currentUserService,
            IAppDbContext context,
            IDateTime dateTime,
            ICacheService<Domain.Application,ApplicationBase> applicationCache,
            IApplicationRepository applicationRepository,
            ICalendarRepository calendarRepository,
            ILogger<CreateUserApplicationCommandHandler> logger,
            ICache cache,
            IUserApplicationRepository userApplicationRepository, IDelegationRepository delegationRepository, IRepositoryWrapper repository, ICacheService<Domain.Settlement,SettlementCacheModel> settlementCache, ICacheService<Domain.WorkTime,WorkTimeCacheModel> workTimeCache, ICacheService<Domain.UserApplication,UserApplicationCacheModel> userApplicationCache, ICacheManager cacheManager, IHubConnectionService hub, IDelegationCacheService delegationCacheService, IOvertimeManager overtimeManager, IApplicationUserRepository applicationUserRepository, IUserRepository userRepository, ILoanRepository loanRepository, ISender sender, IUserApplicationDeputyPolicy deputyPolicy)
        {
            _currentUserService = currentUserService;
            _context = context;
            _dateTime = dateTime;
            _applicationCache = applicationCache;
            _applicationRepository = applicationRepository;
            _calendarRepository = calendarRepository;
            _logger = logger;
            _cache = cache;
            _userApplicationRepository = userApplicationRepository;
            _delegationRepository = delegationRepository;
            _repository = repository;
            _settlementCache = settlementCache;
            _workTimeCache = workTimeCache;
            _userApplicationCache = userApplicationCache;
            _cacheManager = cacheManager;
            _hub = hub;
            _delegationCacheService = delegationCacheService;
            _overtimeManager = overtimeManager;
            _applicationUserRepository = applicationUserRepository;
            _userRepository = userRepository;
            _loanRepository = loanRepository;
            _sender = sender;
            _deputyPolicy = deputyPolicy;            
            // The other constructor lines only store injected services. This list is created empty
            // here and filled per request in Handle.
            _hrItemProposals = new List<UserApplicationHrItemProposal>();
        }

        #endregion

        #region No regions (sections in classes are easy to read) - prefer subclasses
        public async Task<Result<List<AfterCreateUserApplication>>> Handle(CreateUserApplicationCommand request, CancellationToken cancellationToken = default)
        {
            
            // Must run before any application is created, because CreateUserApplication passes
            // these proposals on after the commit.
            _hrItemProposals.AddRange(request.Model.HrItemProposals);            
            
            // The result starts as a failure with no errors, so every early return below only adds
            // a message or a status code to it.
            var result = Result.Failure(Array.Empty<string>());
            var resource = request.Model;            
            // When there is a current user, the model records that user as the creator.
            // CreateUserApplication later compares this with the owner to choose the display name.
            if (!string.IsNullOrEmpty(_currentUserService.UserId))
            {
                resource.CreatedBy = _currentUserService.UserId;
            }
            var startDate = resource.StartDate.ToDateTime();

            // The company lookup and the start-date pre-check both sit outside the try block.
            // Their exceptions, for example a missing definition or a start date that is too far
            // back, leave Handle unhandled instead of turning into a BadRequest result.
            var companyId = _currentUserService.GetCompanyIdOrThrow();
            
            await PreProcessUserApplication(resource.ApplicationId, startDate, cancellationToken);

            try
            {
                // Taken from the in-memory definition cache. A missing id returns NotFound before
                // any database write.
                var application = _applicationCache.GetCache().FirstOrDefault(c => c.Id == resource.ApplicationId);
                if (application == null)
                {
                    result.AddError("Nie znaleziono definicji wniosku o wskazanym id", HttpStatusCode.NotFound);
                    return result;
                }
                // A definition whose category is denied for the caller's company yields Forbidden
                // with no error message.
                if (application.Category.AccessDenied(companyId))
                {
                    result.HttpStatusCode = HttpStatusCode.Forbidden;
                    return result;
                }
                
                // Prints are loaded from the database and attached to the definition here, because
                // CreateUserApplication builds the accepted-terms snapshot from them when UsePrint
                // is set.
                application.ApplicationPrints = await _context.ApplicationPrints
                    .Where(x => x.ApplicationId == application.Id)
                    .ToListAsync(cancellationToken);
                
                if (application.IsResourceOperationApplication())
                {
                    var operations = request.Model.ResourceOperations;
                    // The null-forgiving access relies on resource operation definitions always
                    // carrying an operation type.
                    var operationType = application.ResourceOperationType!.Value;
                    if (!ValidateResourceOperationType(operations, operationType))
                    {
                        result.AddError("Nieprawidłowy typ operacji dla definicji wniosku.");
                        result.HttpStatusCode = HttpStatusCode.BadRequest;
                        return result;
                    }                    
                }

                // Rejects time values that are not whole hours when the definition restricts the
                // application to full hours.
                if (_applicationRepository.IsInvalidHourlyRestricted(application, resource))
                {
                    result.AddError("Dla tego wniosku można podać tylko pełne godziny", HttpStatusCode.BadRequest);
                    return result;
                }

                if (!CreateApplicationAccess(resource, application, out var failure))
                {
                    return failure;
                }

                // The periodic branch applies only when the definition allows periodic hourly
                // applications for this model. Otherwise control falls through to the single
                // creation at the end.
                if (application.AllowPeriodicHourlyUserApplications(resource, out var weekday))
                {
                    // One id shared by every application generated for this period, so they can be
                    // identified as one series.
                    var periodId = Guid.NewGuid();
                    
                    // The period is anchored at the requested start date, and its last generated
                    // date is taken as the period's end for the free-day lookup.
                    var startOfPeriod = resource.PeriodApplicationModel.SetPeriodStart(startDate).GetPeriodicalDates().LastOrDefault();
                    var endOfPeriod = startOfPeriod.ToDateTime(TimeOnly.MinValue);

                    if (application.PeriodicApplicationOnlyInWorkDays)
                    {
                        // Free days of the owner between the start and the end of the period are
                        // removed from the generated dates, so no application is created on a
                        // non-working day.
                        var days = await _calendarRepository.GetUserFreeDaysBetween(startDate, endOfPeriod, resource.OwnerId, companyId);
                        resource.PeriodApplicationModel.SkipDates(days);
                    }
                    
                    var results = new List<AfterCreateUserApplication>();
                    
                    foreach (var startAndEndDate in resource.PeriodApplicationModel.GetPeriodicalDates())
                    {
                        var startAndEndTimestamp = startAndEndDate.ToUnixTimestamp();
                        // The shared model is changed in place on each pass. Start and end are
                        // both set to that day, so each created application covers exactly one
                        // day.
                        resource.StartDate = startAndEndTimestamp;
                        resource.EndDate = startAndEndTimestamp;
                        try
                        {
                            // Each day is created on its own. A failing day adds an entry with an
                            // error instead of stopping the loop, so earlier days stay created.
                            var id = await CreateUserApplicationWithChildren(resource, application, periodId);
                            if (id > 0)
                            {
                                results.Add(new AfterCreateUserApplication(id, startAndEndDate, null));
                            }
                        }
                        catch (Exception ex)
                        {
                            // Business errors keep their message. Any other exception becomes the
                            // generic text and is the only kind that gets logged.
                            var error = ex is UserApplicationException ? ex.Message : UnknownError;
                            if (error == UnknownError) _logger.LogError(ex, "[CreateUserApplicationCommand.PeriodApplicationModel] An error occurred");
                            results.Add(new AfterCreateUserApplication(null, startAndEndDate, error));
                        }
                    }
                    
                    // Only successful days are returned. For example, if 5 days are generated and
                    // 2 fail the owner checks, the result lists the 3 created ids and the failures
                    // are dropped.
                    var output = Result.Success(results.Where(x=>string.IsNullOrEmpty(x.Error)).ToList());
                    // If no day at all was created, the request as a whole is reported as a
                    // BadRequest.
                    if(output.Value.Count == 0)
                    {
                        result.Succeeded = false;
                        result.HttpStatusCode = HttpStatusCode.BadRequest;
                        result.AddError("Wniosek nie został złożony");
                        return result;
                    }
                    
                    return output;
                }
                // The non-periodic path creates one application and returns it as a one-item list
                // dated at the request's start date.
                var createdUserApplicationId = await CreateUserApplicationWithChildren(resource, application);
                return Result.Success<List<AfterCreateUserApplication>>([new AfterCreateUserApplication(createdUserApplicationId, DateOnly.FromDateTime(startDate), null)]);
            }
            catch (Exception e)
            {
                // Any exception from the steps above, including UserApplicationException from
                // CreateUserApplication, becomes a BadRequest carrying the exception message.
                result.AddError(e.Message, HttpStatusCode.BadRequest);
                _logger.LogError(e, "[CreateUserApplicationCommand] An error occurred");
                return result;
            }
        }
        #endregion

        #region None (Private methods method should read sequentially) - prefer subclasses

        /// <summary>
        /// Only the first operation decides the check, matched by its concrete command type. An
        /// empty collection or an unlisted command type yields false.
        /// </summary>
        private static bool ValidateResourceOperationType(ICollection<IResourceOperation> resourceOperations, ResourceOperationType operationType)
        {
            return resourceOperations.FirstOrDefault() switch
            {
                CreateResourceCommand => operationType == ResourceOperationType.Create,
                EditResourceCommand => operationType == ResourceOperationType.Edit,
                RemoveResourceCommand => operationType == ResourceOperationType.Remove,
                AddToResourceCommand => operationType == ResourceOperationType.Add,
                ResourceTransferToWorkerCommand => operationType == ResourceOperationType.TransferToWorker,
                ResourceTransferFromWorkerCommand => operationType == ResourceOperationType.TransferFromWorker,
                _ => false
            };
        }

        /// <summary>
        /// Creates the main application first, then one child per multiple-create configuration
        /// whose definition belongs to a company the owner is a member of. Each child is linked to
        /// the main id, and the main id is returned.
        /// </summary>
        private async Task<int> CreateUserApplicationWithChildren(CreateUserApplicationResource model, ApplicationBase application, Guid? periodId = default)
        {
            var id = await CreateUserApplication(model, application, periodId);
            
            if (application.HasMultipleCreateConfiguration())
            {
                // The owner's company memberships decide which configured child definitions apply.
                var userCompanies = await _context.ApplicationUserCompany
                    .Where(user => user.ApplicationUserId == model.OwnerId)
                    .Select(c=>c.CompanyId)
                    .ToListAsync();
                
                var children = new List<UserApplicationChild>();
                    
                foreach (var configuration in application.ApplicationMultipleCreateConfigurations)
                {
                    // First throws if a configured child definition is not in the definition
                    // cache. The exception ends creation after the parent has already been
                    // committed.
                    var definition = _applicationCache.GetCache().First(c => c.Id == configuration.ApplicationId);
                    if (userCompanies.Contains(definition.Category.CompanyId))
                    {
                        // Child definitions also need their prints loaded, for the same
                        // accepted-terms snapshot the parent uses.
                        definition.ApplicationPrints = await _context.ApplicationPrints
                            .Where(x => x.ApplicationId == definition.Id)
                            .ToListAsync();
                        
                        // Each child reuses the same model, and so the same dates, deputy and
                        // files, together with the same period id as the parent.
                        var childId = await CreateUserApplication(model, definition, periodId);
                        children.Add(new UserApplicationChild { ChildId = childId, ParentId = id });
                    }
                }

                // All parent-child links are stored in one save after every child exists, because
                // each link needs the child's committed id.
                if (children.Count > 0)
                {
                    await _context.AddRangeAsync(children);
                    await _context.SaveChangesAsync();
                }
            }
            
            return id;
        }

        /// <summary>
        /// Builds one application entity from the model and definition, runs the owner checks,
        /// commits it, and then runs follow-up work that needs the committed id. That work covers
        /// caches, delegation status, HR proposals, accepted-state side effects and advance
        /// payments. UserApplicationException signals a business rule failure, which Handle reports
        /// per day or as a BadRequest.
        /// </summary>
        private async Task<int> CreateUserApplication(CreateUserApplicationResource model, ApplicationBase application, Guid? periodId = default)
        {
            var companyId = application.Category.CompanyId;
            var userId = _currentUserService.UserId;

            // The owner comes from the user cache. Its names, id and HR elements are used
            // throughout, including the display name and the vacation balance.
            var owner = _cache.Find(model.OwnerId);
            var userApplication = UserApplication.Create(model.OwnerId, application.Id, companyId);
            // The time-balance settings are copied from the definition, so later edits to the
            // definition do not change this application.
            userApplication.DecreaseTimeBalance = application.DecreaseTimeBalance;
            userApplication.DecreaseTimeBalanceLimit = application.DecreaseTimeBalanceLimit;
            userApplication.PeriodId = periodId;
            userApplication.R2InstanceType = model.R2InstanceType;

            userApplication.SetStartDate(model.StartDate);
            userApplication.SetEndDate(model.EndDate);
            userApplication.SetTime(model.TimeStart, model.TimeEnd);

            if (application.UsePrint)
            {
                // Stores a snapshot of the definition's print terms at creation time. The model's
                // acceptance flag is recorded only for the multiple-confirmation print type.
                userApplication.TermsAcceptedContents = ApplicationPrintTerm.CreateFromApplicationPrints(application.ApplicationPrints);
                if (application.PrintType == ApplicationPrintType.MultipleConfirmation)
                {
                    userApplication.TermsAccepted = model.TermsAccepted;
                }
            }

            if (application.UseBenefits)
            {
                // A benefit definition creates a loan with the next ordinal number for the
                // company.
                userApplication.Loan = Domain.Loan.Create(model.Benefit, _loanRepository.GenerateNewOrdinalNumber(companyId));
            }

            if (application.IsBonusApplication)
            {
                userApplication.BonusWorkflowData = CreateBonusWorkflow(model, application, companyId, model.OwnerId);
            }

            // The deputy actually stored is chosen by the deputy policy from the owner and the
            // requested deputy, so it can differ from what the model asked for.
            userApplication.DeputyId = _deputyPolicy.ResolveDeputyId(owner.Id, model.DeputyId);

            if (application.RestrictDeputyToGroups)
            {
                // Group restriction is checked only when groups were requested. Requesting groups
                // without a resolved deputy is rejected.
                if (model.DeputyGroupIds?.Count > 0)
                {
                    if (string.IsNullOrWhiteSpace(userApplication.DeputyId))
                    {
                        throw new UserApplicationException("Nieprawidłowe grupy zastępcy");
                    }

                    // Duplicates are removed before counting. For example, requested [3, 3, 5]
                    // becomes [3, 5]. If the deputy belongs only to group 3 in this company, the
                    // query returns 1 id against 2 requested and creation fails.
                    var requestedGroupIds = model.DeputyGroupIds.Distinct().ToList();
                    var deputyGroupsCount = await _context.ApplicationUserGroup
                        .AsNoTracking()
                        .Where(ug => ug.ApplicationUserId == userApplication.DeputyId &&
                                     ug.Group.CompanyId == companyId &&
                                     requestedGroupIds.Contains(ug.GroupId))
                        .Select(ug => ug.GroupId)
                        .Distinct()
                        .ToListAsync();

                    if (deputyGroupsCount.Count != requestedGroupIds.Count)
                    {
                        throw new UserApplicationException("Nieprawidłowe grupy zastępcy");
                    }

                    foreach (var groupId in requestedGroupIds)
                    {
                        userApplication.DeputyGroups.Add(new UserApplicationDeputyGroup
                        {
                            GroupId = groupId
                        });
                    }
                }
            }

            // The owner checks run against the resolved deputy and the entity's own dates and
            // times. A failure logs every error but throws only the first.
            var initialCheckResult = await _userApplicationRepository.EnsureCanCreateApplication(application.Id, model.OwnerId, userApplication.DeputyId, companyId, userApplication.StartDate, userApplication.EndDate, userApplication.GetStartTime(), userApplication.GetEndTime());
            
            if (initialCheckResult.Failed)
            {
                _logger.LogWarning("EnsureCanCreateApplication failed for owner {OwnerId}, company {CompanyId}: {Errors}",
                    model.OwnerId, companyId, string.Join(" | ", initialCheckResult.Errors));
                throw new UserApplicationException(initialCheckResult.FirstError);
            }
            
            // When the check reports the time falls inside the previous day's schedule and the
            // definition requires times, both dates move back one day. For example, a night shift
            // that started the day before is booked on that day.
            if (initialCheckResult.Value.InsideScheduleYesterday.GetValueOrDefault() && application.TimeRequired)
            {
                userApplication.StartDate = userApplication.StartDate.AddDays(-1);
                userApplication.EndDate = userApplication.EndDate.AddDays(-1);
            }
            
            // Coordinates are set only when they parse. Otherwise the entity keeps its default
            // values.
            if (model.Latitude.TryGetDouble(out var lat))
                userApplication.Latitude = lat;

            if (model.Longitude.TryGetDouble(out var lon))
                userApplication.Longitude = lon;
            
            userApplication.RemoteWorkAddress = model.RemoteWorkAddress;
            
            // delegation
            userApplication.DelegationDestination = model.DelegationDestination;
            userApplication.DelegationGoal = model.DelegationGoal;
            userApplication.DelegationReason = model.DelegationReason;
            userApplication.DelegationTypeOfTransport = model.DelegationTypeOfTransport;
            
            // resource operation
            if (application.IsResourceOperationApplication())
            {
                userApplication.ResourceOperations = model.ResourceOperations;
                
                // For every operation type except Create, the affected resources are captured as
                // JSON at creation time. The snapshot keeps their state as it was when the
                // application was filed.
                if (application.ResourceOperationType != ResourceOperationType.Create)
                {
                    var resourceIds = new List<int>();

                    foreach (var operation in model.ResourceOperations)
                    {
                        // some implementations may have ResourceId instead of Id, so we retrieve those properties via reflection
                        var resourceIdProperty = operation.GetType().GetProperty("ResourceId") ?? operation.GetType().GetProperty("Id");
                        if (resourceIdProperty != null)
                        {
                            // The property must hold an int. Operations that have neither property
                            // add nothing to the id list.
                            var resourceId = (int)resourceIdProperty.GetValue(operation)!;
                            resourceIds.Add(resourceId);
                        }
                        
                    }
                    
                    // Only resources of the definition's company are included, so ids from another
                    // company are left out of the snapshot.
                    var data = await _context.Resources.AsNoTracking().Where(x => x.CompanyId == companyId && resourceIds.Contains(x.Id)).ProjectToResourceListItem().ToListAsync(); 
                    userApplication.ResourceSnapshot = JsonSerializer.Serialize(data);
                }
                
                // In the after-creation blocking mode, only transfer commands are raised as a
                // domain event and the resources are marked blocked. Every other mode leaves them
                // unblocked.
                if (application.ResourceBlockingMode == ResourceBlockingMode.AfterApplicationCreation)
                {
                    var transferCommands = userApplication.ResourceOperations
                        .Where(x =>  x is IResourceTransferCommand).ToList();
                    userApplication.AddDomainEvent(new ExecuteResourceEvent(transferCommands));
                    userApplication.ResourceBlocked = true;
                }
                else
                {
                    userApplication.ResourceBlocked = false;
                }
            }

            DelegationUpdateWorkTimesResult? updatedWorkTimes = null;
            var setNextDelegationStatus = false;
            if (application.UseDelegations)
            {
                // An unparseable total cost leaves the value at zero.
                model.DelegationTotalCost.TryGetDouble(out var totalCost);

                var canEdit = _currentUserService.CanSettlementsDelegationEditCompleted() ||
                              _currentUserService.CanSettlementsDelegationEdit();
                        
                var kmAmount = application.GetDelegationKmAmount(userApplication.StartDate);

                // The settlement date is today's date as yyyy-MM-dd. When the definition has no
                // mileage rate configured for the start date, fixed default rates are used for
                // each vehicle class.
                var options = new DelegationOptions(
                    delegationSettlementDate: DateTime.Today.ToString("yyyy-MM-dd"),
                    totalCost: (decimal)totalCost,
                    diet: application.GetDelegationDiet(userApplication.StartDate),
                    kmCarBigger: kmAmount?.DelegationKmCarBiggerAmount ?? 1.15m,
                    kmCarSmaller: kmAmount?.DelegationKmCarSmallerAmount ?? 0.89m,
                    kmMopedAmount: kmAmount?.DelegationKmMopedAmount ?? 0.42m,
                    kmMotorcycleAmount: kmAmount?.DelegationKmMotorcycleAmount ?? 0.69m,
                    bankAccount: model.DelegationBankAccount,
                    delegationExchangeRateCalculateMethod: application.DelegationExchangeRateCalculateMethod,
                    delegationDietCurrencySource: application.DelegationDietCurrencySource,
                    otherCostCurrencySource: application.OtherCostCurrencySource,
                    hideAccounting: application.HideAccounting,
                    delegationFormatNumber: application.DelegationFormatNumber);

                // The delegation is created, and the owner's work times are adjusted for it. The
                // returned added and updated work times are saved and re-cached further down.
                var delegation = await _delegationRepository.Create(options, model.Delegations, application.Id, userId, companyId, userApplication.OwnerId, userApplication.Id);
                updatedWorkTimes = await _delegationRepository.UpdateWorkTimes(delegation, userApplication.OwnerId, userId, companyId);
                
                // Both sides of the relation are set so the delegation is stored together with the
                // application on the commit.
                userApplication.Delegation = delegation;
                delegation.UserApplication = userApplication;

                // Users without either delegation edit permission have the delegation moved to its
                // next status after the commit.
                if (!canEdit)
                {
                    setNextDelegationStatus = true;
                }
            }

            _userApplicationRepository.SetGroup(userApplication);
            
            // The balance is computed from the model's original dates and times, not from the
            // entity dates that may have been shifted back a day above.
            var balance = await CalculateBalance(model.OwnerId, model.StartDate, model.EndDate, application.Id, model.TimeStart, model.TimeEnd);
            userApplication.PlannedWorkDays = balance;
            userApplication.Substantiation = model.Substantiation;

            // The name is stored as last name then first name. When someone other than the owner
            // created the application, the creator's name is used instead.
            userApplication.DisplayName = owner.LastName + " " + owner.FirstName;
            if(!string.IsNullOrWhiteSpace(model.CreatedBy) && owner.Id != model.CreatedBy)
            {
                var cretor = _cache.Find(model.CreatedBy);
                userApplication.DisplayName = cretor.LastName + " " + cretor.FirstName;
            }

            // Deputy acceptance is applied before the acceptance step is initialised.
            _deputyPolicy.ApplyDeputyAcceptanceOnCreate(userApplication, application, owner.Id, model.CreatedBy, userId);

            // A cancellation takes its acceptance step and mail setup from the definition of the
            // application being cancelled, not from the cancellation definition. It also records
            // which application, or whole period, it cancels.
            if (model is Controllers.Resources.CreateCancellationUserApplicationResource cancellationModel)
            {
                var mua = _userApplicationCache.Find(cancellationModel.MainUserApplicationId);
                var mainApp = _applicationCache.Find(mua.ApplicationId);
                _userApplicationRepository.InitAcceptanceStep(userApplication, mainApp, userId);
                var definition = _applicationCache.Find(mua.ApplicationId);
                _userApplicationRepository.InitMails(userApplication, definition);
                userApplication.UserApplicationToCancelId = cancellationModel.MainUserApplicationId;
                userApplication.UserApplicationToCancelAllForPeriod = cancellationModel.AllForPeriod;
            }
            else
            {
                _userApplicationRepository.InitAcceptanceStep(userApplication, application, userId);
                _userApplicationRepository.InitMails(userApplication, application);
            }
            
            await userApplication.UploadFiles(model.Files, application);
            
            // Settlements receive the acceptance role and user as they stand after the acceptance
            // step was initialised, so this call must follow InitAcceptanceStep.
            userApplication.SetSettlements(model.Settlements, userApplication.AcceptanceRoleId, userApplication.AcceptanceUserId, companyId);

            if (updatedWorkTimes is { Added.Count: > 0 })
            {
                // New work times are added to the same context, so they are saved in the same
                // commit as the application.
                await _context.WorkTimes.AddRangeAsync(updatedWorkTimes.Added);
            }

            await _userApplicationRepository.SetAcceptanceStepProperty(userApplication);
            
            await _userApplicationRepository.SetWorkDays(userApplication);
            
            await _context.UserApplications.AddAsync(userApplication);            
            
            // The status can already be accepted at this point, for example when no acceptance
            // step is needed. The accepted event is attached before the commit.
            if (userApplication.Status == ApplicationStatus.Zaakceptowany)
            {
                userApplication.AddDomainEvent(new UserApplicationAcceptedEvent(userApplication));
            }

            // From here on the application has a database id. Every cache reload and follow-up
            // command below depends on that id.
            await _repository.Commit();
            
            if (model.Settlements.Count > 0)
            {
                // The settlement cache is reloaded only when settlements were submitted.
                await _settlementCache.LoadByCondition(settlement => settlement.ApplicationId == userApplication.Id, _context);
            }

            if (updatedWorkTimes != null)
            {
                if (updatedWorkTimes.Added.Count > 0 || updatedWorkTimes.Updated.Count > 0)
                {
                    // Both added and updated work time ids are reloaded into the work time cache
                    // in one query.
                    var addedKeys = updatedWorkTimes.Added.Select(c => c.Id).ToList();
                    var updatedKeys = updatedWorkTimes.Updated.Select(c => c.Id).ToList();
                    addedKeys.AddRange(updatedKeys);

                    await _workTimeCache.LoadByCondition(workTime => addedKeys.Contains(workTime.Id), _context);
                }
            }

            // Reloaded through the repository. DelegationId, Status and Attachments below are read
            // from this fresh instance.
            userApplication = await _repository.UserApplication.Find(userApplication.Id);
            if (userApplication.DelegationId != null)
            {
                if (setNextDelegationStatus)
                {
                    // The status change is saved separately, and the delegation cache is reloaded
                    // afterwards so it reflects that change.
                    await _delegationRepository.SetNextStatus(userApplication.DelegationId.Value, userId, companyId);
                    await _context.SaveChangesAsync();
                }

                await _delegationCacheService.LoadDelegationById(_context, userApplication.DelegationId.Value);
            }

            if (application.ApplicationHrItemRangeMode)
            {
                // Default HR item values are generated from the proposals kept from the request,
                // which needs the committed id and the owner.
                await _userApplicationRepository.GenerateDefaultValuesUsingProposals(userApplication.Id, userApplication.OwnerId, _hrItemProposals);
            }
            
            // delete temporary attachments
            if (userApplication.Status == ApplicationStatus.Zaakceptowany)
            {
                // For an accepted application, attachments whose definition is marked removable
                // are deleted. Attachments without a definition stay.
                var toRemove = userApplication.Attachments
                    .Where(c => c.Attachment.DefinitionId.HasValue && c.Attachment.Definition.Removable);
                _context.RemoveRange(toRemove);

                // The deputy assignment and the attachment removal are committed together, and the
                // entity is reloaded again before the location is created.
                await _repository.UserApplication.SetDeputy(userApplication, application);
                await _repository.Commit();
                userApplication = await _repository.UserApplication.Find(userApplication.Id);

                await _repository.UserApplication.CreateUserLocation(userApplication, companyId);
            }
            
            if (application.VacationBalanceId != null && application.AddToVacationBalance)
            {
                var date = DateTime.Today;
                // If the owner has no value for the vacation balance element today, one is created
                // with value "0". It is added to the owner in the user cache as well as saved.
                if (owner.GetElementValue(companyId, date, application.VacationBalanceId, application.VacationBalanceParentId, out _, out _) == null)
                {
                    var hrComponentUser = new HrComponentUser(application.VacationBalanceId.Value, owner.Id, "0", application.VacationBalanceParentId, date);
                    _context.HrComponentUser.Add(hrComponentUser);    
                    owner.HrComponentContactUsers.Add(hrComponentUser);
                    _cache.UpdateOrCreateUser(owner);
                    await _context.SaveChangesAsync();
                }
            }

            // The application cache is refreshed only after every save above, so it reflects the
            // final state.
            await _userApplicationCache.LoadByCondition(a => a.Id == userApplication.Id, _context);
            
            var overtimeConfig = await _overtimeManager.TryGetOvertimeConfig(companyId);
            // Clients are notified only when the definition is one of the company's overtime
            // collection definitions.
            await UpdateOvertimeSignalR(companyId, userApplication, overtimeConfig);

            // Balance update, cache refresh of the deputy and acceptor, and overtime recalculation
            // run only for applications that are already accepted.
            if (userApplication.Status == ApplicationStatus.Zaakceptowany)
            {
                // update balances
                await _sender.Send(new UserApplicationUpdateBalanceCommand(userApplication.Id));

                // The deputy and acceptor are re-read from the database and put back into the user
                // cache so their relations are current.
                if (!string.IsNullOrWhiteSpace(userApplication.DeputyId))
                {
                    // pobranie relacji do aktualizacji cache
                    var deputy = await _applicationUserRepository.FindByIdAsync(userApplication.DeputyId);
                    _cache.UpdateOrCreateUser(deputy);
                }

                if (!string.IsNullOrWhiteSpace(userApplication.AcceptanceUserId))
                {
                    // pobranie relacji do aktualizacji cache
                    var acceptance = await _applicationUserRepository.FindByIdAsync(userApplication.AcceptanceUserId);                
                    _cache.UpdateOrCreateUser(acceptance);
                }
                
                await ImportOvertime(userApplication, companyId);
            }

            // Each advance payment is sent as its own command after the application exists. An
            // amount that does not parse is logged and skipped without failing the creation.
            foreach (var advancePayment in model.DelegationAdvancePayments)
            {
                if (advancePayment.DelegationAdvancePayment.TryGetDouble(out var delegationAdvancePayment))
                {
                    // The mid rate is stored only when no currency rate id is given and the text
                    // parsed. Otherwise it stays null.
                    var parsed = advancePayment.CurrencyMid.TryGetDouble(out var currencyMid);
                    var day = new CreateUserApplicationDelegationAdvancePaymentCommand
                    {
                        Date = advancePayment.Date,
                        DelegationAdvancePayment = (decimal)delegationAdvancePayment,
                        UserApplicationId = userApplication.Id,
                        CountryId = advancePayment.CountryId,
                        CurrencyRateId = advancePayment.CurrencyRateId,
                        CurrencyMid = advancePayment.CurrencyRateId == null && parsed
                            ? (decimal)currencyMid
                            : null
                    };
                    await _sender.Send(day);
                }
                else
                {
                    _logger.LogError("Can't parse delegation advance payment: " + advancePayment.DelegationAdvancePayment);
                }
            }
            
            return userApplication.Id;
        }

        /// <summary>
        /// Creates the bonus workflow for the month and year of the start date on the approval path
        /// found from the owner's manager chain. Each requested line is seeded at the level the
        /// workflow starts at, with the employee's maximum engagement percent attached.
        /// </summary>
        private BonusWorkflowData? CreateBonusWorkflow(CreateUserApplicationResource model,
            Domain.ApplicationBase application, Guid companyId, string ownerId)
        {
            var workflowPath = ResolveWorkflowPath(ownerId, companyId);
            var date = model.StartDate.ToDateTime();

            // Board approval is always required here. HR may finalise instead of the board only
            // when the bonus configuration allows it, and a missing configuration means it may
            // not.
            var workflowData = BonusWorkflowData.Create(
                date.Year,
                date.Month,
                workflowPath,
                requiresBoardApproval: true,
                canBeApprovedByHrInsteadOfBoard: application.BonusConfiguration?.AllowBonusAcceptanceFinalizationByHr ?? false);

            foreach (var line in model.BonusWorkflowLines)
            {
                var engagementPercent = ResolveEngagementPercent(application, line.EmployeeId);
                var workflowLine = BonusWorkflowLine.Create(line.EmployeeId, engagementPercent);

                // The starting level decides which percent the line's value is stored as. A
                // first-level board member gets the first-level percent, the gather and
                // protokolant levels get the board percent, and any other level throws.
                switch (workflowData.CurrentWorkflowLevel)
                {
                    case BonusWorkflowLevel.BoardMember:
                        workflowLine.SetFirstLevelBonusPercent(line.BonusPercent, line.Comment);
                        break;

                    case BonusWorkflowLevel.BoardMemberGather:
                    case BonusWorkflowLevel.Protokolant:
                        workflowLine.SetBoardBonusPercent(line.BonusPercent, line.Comment);
                        break;

                    default:
                        throw new InvalidOperationException($"Unsupported initial workflow level {workflowData.CurrentWorkflowLevel}.");
                }

                workflowData.AddLine(workflowLine);
            }

            return workflowData;
        }

        /// <summary>
        /// Reads the employee's current value of the configured maximum engagement HR element. It
        /// returns null when no element is configured, the employee is not cached, or the value is
        /// empty or not a number.
        /// </summary>
        private decimal? ResolveEngagementPercent(Domain.ApplicationBase application, string employeeId)
        {
            var elementParent = application.BonusConfiguration?.MaxEngagementHrElement;
            if (elementParent?.Id == null)
            {
                return null;
            }

            var employee = _cache.FindUser(employeeId);
            if (employee == null)
            {
                return null;
            }

            var rawValue = employee
                .GetElementValues(
                    elementParent.Id.Value,
                    elementParent.ParentId,
                    _cacheManager,
                    _dateTime.Now)
                .FirstOrDefault()?.Value;

            if (string.IsNullOrWhiteSpace(rawValue))
            {
                return null;
            }

            // Commas become dots and only the first line is kept. For example, "12,5\n..." becomes
            // "12.5", which parses to 12.5 with the invariant culture.
            rawValue = rawValue.Replace(',', '.');
            if (rawValue.Contains('\n'))
            {
                rawValue = rawValue.Split('\n')[0];
            }

            return decimal.TryParse(rawValue, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out var percent)
                ? percent
                : null;
        }

        /// <summary>
        /// Picks the approval path from the owner's manager chain. No manager gives BoardMember, a
        /// manager without a manager of their own gives BoardMemberGather, and two levels give
        /// BoardMemberGatherProtokolant.
        /// </summary>
        private BonusWorkflowPath ResolveWorkflowPath(string ownerId, Guid companyId)
        {
            var firstLevelManagerId = _userRepository.GetUserManager(ownerId, companyId);
            if (string.IsNullOrWhiteSpace(firstLevelManagerId))
            {
                return BonusWorkflowPath.BoardMember;
            }

            var secondLevelManagerId = _userRepository.GetUserManager(firstLevelManagerId, companyId);
            if (string.IsNullOrWhiteSpace(secondLevelManagerId))
            {
                return BonusWorkflowPath.BoardMemberGather;
            }

            return BonusWorkflowPath.BoardMemberGatherProtokolant;
        }

        private async Task UpdateOvertimeSignalR(Guid companyId, UserApplication application, CompanyOvertimeConfiguration configuration)
        {
            if (configuration == null)
            {
                return;
            }

            // Matches the application's definition against the day, hour and holiday-hour
            // collection definitions of the company's overtime configuration.
            if (configuration.DayCollectApplicationId == application.ApplicationId
                || configuration.HourCollectApplicationId == application.ApplicationId
                || configuration.HolidayHourCollectApplicationId == application.ApplicationId)
            {
                // Hub connections are grouped by the company id as a string. Every connection of
                // the company receives the event with the owner's id.
                var companyConnections = _hub.GetConnections(companyId.ToString()).ToList();

                await _hub.Clients.Clients(companyConnections.Select(c => c.ConnectionId).ToList()).SendAsync("overtime_updated", new
                {
                    Type = 0,
                    UserId = application.OwnerId
                });
            }
        }
        
        /// <summary>
        /// Checks access in a fixed order and returns false with the first failure. The checks are:
        /// a missing definition, a required substantiation left empty, the deputy policy's error,
        /// rights to file for another person, and an owner missing from the user cache when the
        /// definition uses a vacation balance.
        /// </summary>
        private bool CreateApplicationAccess(CreateUserApplicationResource model, Domain.ApplicationBase? application, out Result<List<AfterCreateUserApplication>>? failure)
        {
            if (application == null)
            {
                failure = Result<List<AfterCreateUserApplication>>.Failure(new []{"Nie znaleziono wniosku"}, HttpStatusCode.BadRequest);
                return false;
            }
            if (application.SubstantiationAccess == ApplicationFieldAccess.Required && string.IsNullOrWhiteSpace(model.Substantiation))
            {
                failure = Result<List<AfterCreateUserApplication>>.Failure(new []{"Nie podano uzasadnienia wniosku"}, HttpStatusCode.BadRequest);
                return false;
            }

            var deputyValidationError = _deputyPolicy.ValidateDeputySelection(model.OwnerId, model.DeputyId, application);
            if (!string.IsNullOrWhiteSpace(deputyValidationError))
            {
                failure = Result<List<AfterCreateUserApplication>>.Failure(new[] { deputyValidationError },
                    HttpStatusCode.BadRequest);
                return false;
            }

            // Assumes a company id is present. Handle has already called GetCompanyIdOrThrow
            // before this runs.
            var companyId = _currentUserService.CompanyId!.Value;
            var users = _userApplicationRepository.CreationRolesFilteredUsers(companyId, application.Id, _currentUserService.UserId);
            // Filing for another person is allowed when there is no current user id, the owner is
            // the current user, the user has the create-for-user right, or the owner is among the
            // users the creation roles permit. Otherwise it is refused.
            if (!string.IsNullOrEmpty(_currentUserService.UserId) && model.OwnerId != _currentUserService.UserId && !_currentUserService.CanApplicationCreateForUser() && users.All(x => x.Id != model.OwnerId))
            {
                failure = Result<List<AfterCreateUserApplication>>.Failure(new []{"Brak uprawnień do składania wniosku za inną osobę"}, HttpStatusCode.BadRequest);
                return false;
            }

            if (application.VacationBalanceId != null && _cache.FindUser(model.OwnerId) == null)
            {
                failure = Result<List<AfterCreateUserApplication>>.Failure(new []{"Nie znaleziono wnioskodawcy"}, HttpStatusCode.BadRequest);
                return false;
            }
            
            failure = null;
            return true;
        }
        
        /// <summary>
        /// Computes the planned work amount. It returns the hours between the times for a one-day
        /// timed definition, inclusive calendar days when the schedule check is skipped for untimed
        /// definitions, and otherwise the repository's balance using the owner's daily norm or 8.
        /// </summary>
        private async Task<double> CalculateBalance(string userId, UnixTimestamp startDate, UnixTimestamp endDate, int applicationId, string? startTime = null, string? endTime = null)
        {
            var applicationConfig = _applicationCache.GetCache().Where(c => c.Id == applicationId)
                .Select(c => new
                {
                    c.Category.CompanyId,
                    c.CalculationType,
                    c.DailyWorkingTimeNormElementId,
                    c.DailyWorkingTimeNormParentId,
                    c.OmitScheduleCheckForCountedInDays,
                    c.DateType,
                    c.TimeRequired,
                }).FirstOrDefault();
            
            // A definition missing from the cache ends creation with an exception.
            if (applicationConfig == null)
                throw new NoNullAllowedException(nameof(applicationConfig));

            var companyId = applicationConfig.CompanyId;
            
            // Both times are required for a one-day timed definition. For example, 08:00 to 16:30
            // gives 8.5.
            if (applicationConfig.DateType == ApplicationDateType.OneDay && applicationConfig.TimeRequired)
            {
                if (string.IsNullOrWhiteSpace(startTime) || string.IsNullOrWhiteSpace(endTime))
                {
                    throw new NoNullAllowedException(nameof(startTime));
                }

                var start = startTime.ToTimeSpan();
                var end = endTime.ToTimeSpan();

                // A start later than the end is clamped to the end, giving 0 hours.
                if (start > end)
                {
                    start = end;
                }

                var diff = end - start;
                return diff.TotalHours;
            }
            
            if (applicationConfig.OmitScheduleCheckForCountedInDays && !applicationConfig.TimeRequired)
            {
                var start = startDate.ToDateTime();
                var result = endDate.ToDateTime() - start;
                // The difference plus one counts both ends. For example, a start and end two days
                // apart give 2 + 1 = 3 days.
                return result.Days + 1;
            }

            double? dailyNorm = null;

            // The daily norm is read as of today, not as of the application dates.
            if (applicationConfig.DailyWorkingTimeNormElementId != null)
            {
                // get user current daily norm              
                var today = _dateTime.Today;
                dailyNorm = await CalculateDailyNorm(today, userId, applicationConfig.DailyWorkingTimeNormElementId.Value,
                    applicationConfig.DailyWorkingTimeNormParentId, companyId);
            }
            
            // When no norm element is configured or no value is found, 8 is passed as the daily
            // norm.
            var x = await _repository.User.CalculateBalance(userId, companyId, applicationConfig.CalculationType, startDate.ToDateTime(),
                endDate.ToDateTime(), dailyNorm ?? 8);
            return x;
        }

        /// <summary>
        /// Finds the owner's value of the norm element valid on the given date. A null start or a
        /// null end counts as unbounded on that side. The method returns null when nothing matches
        /// or the text does not parse as a number in the current culture.
        /// </summary>
        private async Task<double?> CalculateDailyNorm(DateTime date, string userId, int elementId, int? parentId, Guid companyId)
        {
            // get user current daily norm              
         
            var value = await _context.HrComponentUserValue  // this value should be in cache
                .Where(c => c.HrComponentUser.ApplicationUserId == userId &&
                            c.HrComponentUser.HrComponentModelId == elementId &&
                            c.ParentId == parentId &&
                            c.HrComponentUser.HrComponentModel.CompanyId == companyId)
                .Select(value => new
                {
                    value.StartDate,
                    value.EndDate,
                    value.Value
                })
                .Where(value => (value.EndDate == null && (value.StartDate == null || value.StartDate <= date)) ||
                                ((value.StartDate <= date || value.StartDate == null) && value.EndDate >= date))
                .FirstOrDefaultAsync();

            if (value != null && !string.IsNullOrWhiteSpace(value.Value))
            {
                if (double.TryParse(value.Value, out var dValue))
                {
                    return dValue;
                }
            }

            return null;
        }

        private async Task ImportOvertime(UserApplication application, Guid companyId)
        {
            // Recalculates overtime for the owner alone over the application's stored date range.
            await _overtimeManager.Calculate(application.StartDate, application.EndDate, companyId, [application.OwnerId]);
        }
        
        /// <summary>
        /// Reads only the days-back limit of the definition from the database and rejects start
        /// dates older than that. A missing definition throws NotFoundException.
        /// </summary>
        private async Task PreProcessUserApplication(int applicationId, DateTime startDate, CancellationToken cancellationToken = default)
        {
            if (await _context.Applications.Select(x => new
                {
                    x.Id,
                    x.NumberOfDaysBack
                }).FirstOrDefaultAsync(x=>x.Id == applicationId, cancellationToken) is {} dto)
            {
                CheckStartDate(dto.NumberOfDaysBack, startDate);
                
            }
            else throw new NotFoundException(nameof(Domain.Application), applicationId);
            return;
            
            void CheckStartDate(int? numberOfDaysBack, DateTime startDateParam)
            {
                // A missing limit counts as zero, so the start date may not be earlier than today.
                // For example, with a limit of 7, a start eight days ago throws.
                numberOfDaysBack ??= 0;
                var earliestAllowedDate = _dateTime.Today.AddDays(numberOfDaysBack.Value * -1);

                if (startDateParam < earliestAllowedDate)
                    throw new SepException($"Data rozpoczęcia wniosku nie może być wcześniejsza od {earliestAllowedDate}");
            }
        }
        #endregion
    }
}
