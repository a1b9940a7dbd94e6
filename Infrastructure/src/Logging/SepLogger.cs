/*
 * Builds Log entities for success, information, error and synchronization events and hands each
 * one to the log repository's job methods with notifyListeners set. The synchronization methods
 * then look up the user's hub connections for the company. They send a snack message and/or a
 * SignalR method call to those connections. AddLogsRange works differently: it reduces each log's
 * company and user references to plain ids before passing the whole batch on.
 */
using Application.Core;
using Application.Core.Models;
using Application.Core.Repositories;
using Application.Signalr;
using Domain;
using Domain.Abstractions;
using Domain.Common;
using Microsoft.AspNetCore.Identity;

#nullable disable

namespace Infrastructure.Logging
{
	internal sealed class SepLogger : ISepLogger
	{
		readonly ILogRepository _logRepository;
		readonly IAppHubService _hub;
		readonly IHubConnectionService _hubConnectionService;
		public SepLogger(ILogRepository logRepository, IAppHubService hub, IHubConnectionService hubConnectionService)
		{
			_logRepository = logRepository;
			_hub = hub;
			_hubConnectionService = hubConnectionService;
		}

		public void AddLogsRange(List<Log> logs)
		{
			// Each log keeps only the ids. The id is copied from the company or user object, and
			// the object is set to null before the batch goes to the repository.
			foreach (var item in logs)
			{
				if (item.Company is not null)
				{
					item.CompanyId = item.Company.Id;
					item.Company = null;
				}

				if (item.ApplicationUser is not null)
				{
					item.ApplicationUserId = item.ApplicationUser.Id;
					item.ApplicationUser = null;
				}
			}

			_logRepository.CreateLogRangeJob(logs, true);
		}

		public void Success(string userId, Guid companyId, OperationType operationType, string source, string stackTrace, string additionalInfo = null)
		{
			var log = new Log()
			{
				ApplicationUserId = userId,
				OperationType = operationType,
				Source = source,
				StackTrace = stackTrace,
				Status = LogStatus.Success,
				AdditionalInformation = additionalInfo,
				CompanyId = companyId,
			};

			_logRepository.CreateLogJob(log, notifyListeners: true);
		}

		public async Task StopSynchronization(string userId, Guid companyId, ImportStatus status)
		{
			// Status maps ImportStatus.Success to Success, ImportStatus.Stop to Warning, and any
			// other value to Error. For example, ImportStatus.Stop gives LogStatus.Warning.
			var log = new Log()
			{
				ApplicationUserId = userId,
				OperationType = OperationType.Stop,
				Source = "synchronization",
				StackTrace = "The_synchronization_has_been_completed",
				Status = status == ImportStatus.Success ? LogStatus.Success : status == ImportStatus.Stop ? LogStatus.Warning : LogStatus.Error,
				AdditionalInformation = null,
				CompanyId = companyId,
			};

			_logRepository.CreateLogJob(log, notifyListeners: true);

			// The connections are materialized once, so the snack message and the
			// StopSynchronization call reach the same list without running the lookup twice.
			var userConnections = GetUserConnections(userId, companyId).ToList();
			await _hub.OpenSnackMessage("The_synchronization_has_been_completed", userConnections);
			await _hub.Send(userConnections, ImportSignalRMethods.StopSynchronization);
		}

		public async Task Information(string userId, Guid companyId, OperationType operationType, string stackTrace, string signalRMethod = null)
		{
			var log = new Log()
			{
				ApplicationUserId = userId,
				OperationType = operationType,
				Source = "synchronization",
				StackTrace = stackTrace,
				Status = LogStatus.Info,
				AdditionalInformation = null,
				CompanyId = companyId,
			};

			_logRepository.CreateLogJob(log, notifyListeners: true);

			// The hub call happens only when a method name is given. With a null, empty or
			// whitespace name the event is logged and no connection is notified.
			if (!string.IsNullOrWhiteSpace(signalRMethod))
			{
				var userConnections = GetUserConnections(userId, companyId);
				await _hub.Send(userConnections, signalRMethod);
			}
		}

		public void Error(string userId, Guid companyId, string stackTrace, string source, OperationType operationType, string additionalInformation = null)
		{
			var log = new Log()
			{
				ApplicationUserId = userId,
				OperationType = operationType,
				Source = source,
				StackTrace = stackTrace,
				Status = LogStatus.Error,
				AdditionalInformation = additionalInformation,
				CompanyId = companyId,
			};

			_logRepository.CreateLogJob(log, notifyListeners: true);
		}

		public async Task ErrorSynchronization(string userId, Guid companyId, string stackTrace)
		{
			var log = new Log()
			{
				ApplicationUserId = userId,
				OperationType = OperationType.Empty,
				Source = "synchronization",
				StackTrace = stackTrace,
				Status = LogStatus.Error,
				AdditionalInformation = null,
				CompanyId = companyId,
			};

			// Unlike the other methods, this one passes a third true argument to CreateLogJob.
			_logRepository.CreateLogJob(log, true, true);

			var userConnections = GetUserConnections(userId, companyId).ToList();
			// The stack trace text is shown to the user as the snack message. Clients then receive
			// StopSynchronization, as in StopSynchronization.
			await _hub.OpenSnackMessage(stackTrace, userConnections);
			await _hub.Send(userConnections, ImportSignalRMethods.StopSynchronization);
		}

		private IEnumerable<HubConnection> GetUserConnections(string userId, Guid companyId)
		{
			// The company id is passed to the connection service in its string form, together with
			// the user id.
			return _hubConnectionService.GetAllConnectionsByUserId(companyId.ToString(), userId);
		}
	}
}
