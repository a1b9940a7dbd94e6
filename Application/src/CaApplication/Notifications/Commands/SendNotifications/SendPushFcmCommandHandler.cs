/*
 * Forwards a push envelope to an HTTP broker and records the per-message results it returns. The
 * handler reads a node id from the database and builds a named client whose scheme and host come
 * from BackgroundTaskOptions. It then posts the envelope. An HTTP error is logged and returned as
 * failure without touching push tokens. Otherwise each outcome's message ids are marked through
 * the push token service, and one unit-of-work commit persists them. The result is success when at
 * least one outcome succeeded.
 */
using System.Net.Http.Json;
using Application.Abstractions;
using Application.Core.Configuration;
using Application.CaApplication.Notifications.Dto;
using Application.CaApplication.PushTokens;
using Domain.Common;
using Domain.TempAbstractions.Messaging;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Application.CaApplication.Notifications.Commands.SendNotifications;

public sealed class SendPushFcmCommandHandler : ICommandHandler<SendPushFcmCommand>, IRequestHandler<SendPushFcmCommand, Result>
{
   private IAppDbContext _context;
   private readonly IHttpClientFactory _httpClientFactory;
   private ILogger<SendPushFcmCommandHandler> _logger;
   private readonly bool _isInternalTest;
   private readonly string? _brokerHost;
   private IPushTokenService _pushTokenService;
   private IUnitOfWork _unitOfWork;

   public SendPushFcmCommandHandler(IAppDbContext context, IHttpClientFactory httpClientFactory,
      IOptions<BackgroundTaskOptions> configuration,
      ILogger<SendPushFcmCommandHandler> logger, IPushTokenService pushTokenService, IUnitOfWork unitOfWork)
   {
      _context = context;
      _httpClientFactory = httpClientFactory;
      _logger = logger;
      _pushTokenService = pushTokenService;
      _unitOfWork = unitOfWork;
      // Both options are read once at construction, so configuration changes apply only to newly
      // created handlers.
      _isInternalTest = configuration.Value.InternalBrokerTest;
      _brokerHost = configuration.Value.BrokerHost;
   }

   public async Task<Result> Handle(SendPushFcmCommand request, CancellationToken cancellationToken)
   {
      // With no ordering, any BrokerClients row may supply the node id. If the table is empty, the
      // default value of its type is used.
      var nodeId = await _context.BrokerClients.Select(x => x.NodeId).FirstOrDefaultAsync(cancellationToken);

      var client = _httpClientFactory.CreateClient("broker-fcm");
      var scheme = _isInternalTest ? "http" : "https";
      var host = !string.IsNullOrWhiteSpace(_brokerHost) ? _brokerHost : "push-broker.example";
      client.BaseAddress = new Uri($"{scheme}://{host}/api");
      client.DefaultRequestHeaders.Add("X-Node-Id", nodeId.ToString());
      
      var response = await client.PostAsJsonAsync("/api/broker/push/notification", request.Envelope, cancellationToken);
      if (!response.IsSuccessStatusCode)
      {
         // The response body is read only for logging, and the status code is passed into the
         // failure result.
         _logger.LogError("Error while sending push notification: {0}, {1}", await response.Content.ReadAsStringAsync(cancellationToken), response.StatusCode);
         return Result.Failure("Error while sending push notification", response.StatusCode);
      }

      var outcomes = await response.Content.ReadFromJsonAsync<SendPushFcmResponse[]>(cancellationToken: cancellationToken);

      // Every outcome is marked, including failures, before the single commit below.
      foreach (var outcome in outcomes!)
      {
         await _pushTokenService.MarkFcmSendResultsAsync(outcome.PushMessageIds, outcome.Outcome, cancellationToken);
      }

      // One commit after the loop persists all marks together.
      await _unitOfWork.CompleteAsync(cancellationToken);

      // For example, two outcomes, one Success and one failed, return Success.
      if (outcomes!.Any(x => x.Outcome.Kind == FcmSendOutcomeKind.Success))
      {
         return Result.Success();
      }

      _logger.LogWarning("No successful push notifications sent");
      return Result.Failure("No successful push notifications sent");
   }
}

/// <summary>
/// Element of the broker's response array, which pairs a group of push message ids with their
/// shared send outcome.
/// </summary>
public class SendPushFcmResponse
{
   public List<string> PushMessageIds { get; init; }
   public FcmSendOutcome Outcome { get; init; }
}
