/*
 * Reads a batch of pending inbox messages in creation order, dispatches each one by the type name
 * stored in its payload, and updates its status, attempt count and error in memory. All status
 * changes and new dead letters are written by the single SaveChangesAsync at the end of the batch.
 * None of the batch's outcomes are stored unless that final save succeeds.
 */
using System.Text.Json;
using Application.Abstractions;
using Application.CaApplication.Broker;
using Application.CaApplication.Broker.Commands;
using Application.Core.Messaging;
using Broker.Messages;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Persistence.Messaging;
using Persistence.Messaging.Inbox;

namespace Infrastructure.Messaging;

/// <summary>
/// Handles the messages the broker delivered, oldest first: news to add or remove, a ping, or the
/// answer to an error report. A message that fails is tried again on later batches and, after the
/// last attempt, moves to the dead letters. Processed messages are acknowledged by the next
/// exchange.
/// </summary>
public class InboxProcessor(
    IAppDbContext context,
    IBrokerClientService brokerClientService,
    ISender sender,
    ILogger<InboxProcessor> logger)
    : IInboxProcessor
{
    /// <summary>
    /// Example: with counts starting at 0, failures one to four leave the message pending, and the
    /// fifth failure dead-letters it.
    /// </summary>
    private const int MaxAttempts = 5;

    public async Task ProcessBatchAsync(int batchSize = 50, CancellationToken ct = default)
    {
        // Only pending messages are read, so processed and dead-lettered ones are never picked
        // again. A failed message stays pending and keeps its place by creation time, so it comes
        // back near the front of a later batch.
        var messages = await context.Set<InboxMessageEntity>()
            .Where(x => x.Status == InboxStatus.Pending)
            .OrderBy(x => x.CreatedAtUtc)
            .Take(batchSize)
            .ToListAsync(ct);

        foreach (var message in messages)
        {
            // One timestamp serves as both the processed time and the dead-letter time of this
            // message.
            var now = DateTime.UtcNow;
            try
            {
                await HandleAsync(message, ct);
                message.Status = InboxStatus.Processed;
                message.ProcessedAtUtc = now;
                // A success clears any error left by an earlier failed attempt.
                message.LastError = null;
            }
            catch (Exception e)
            {
                logger.LogWarning(e, "[Messaging] Inbox message {MessageId} failed", message.MessageId);
                message.AttemptCount++;
                message.LastError = e.Message;
                // Below the limit the message stays pending, with its count raised and its error
                // recorded, for the next batch.
                if (message.AttemptCount < MaxAttempts)
                    continue;

                message.Status = InboxStatus.DeadLettered;
                // The dead letter copies the original creation time, payload and last error. The
                // inbox row itself remains, marked as dead-lettered.
                context.Set<DeadLetterMessageInboxEntity>().Add(new DeadLetterMessageInboxEntity
                {
                    MessageId = message.MessageId,
                    CompanyId = message.CompanyId,
                    Payload = message.Payload,
                    CreatedAtUtc = message.CreatedAtUtc,
                    DeadLetteredAtUtc = now,
                    LastError = e.Message
                });
            }
        }

        await context.SaveChangesAsync(ct);
    }

    private async Task HandleAsync(InboxMessageEntity message, CancellationToken ct)
    {
        // The type is a class name, and each case compares it with nameof of the matching payload
        // class, so renaming a payload class changes the name that is expected.
        var (type, data) = MessagePayload.Read(message.Payload);
        switch (type)
        {
            case nameof(BrokerNewsAddPayload):
                // The news is copied field by field into the message the broker client service
                // takes. A failed result is turned into an exception so that the loop counts it as
                // a failed attempt.
                var news = data.Deserialize<BrokerNewsAddPayload>()!.Message;
                var result = await brokerClientService.ReceiveMessage(new BrokerNewsMessage
                {
                    NewsId = news.NewsId,
                    Title = news.Title,
                    UniqueShortcut = news.UniqueShortcut,
                    HtmlContent = news.HtmlContent,
                    EmailSubject = news.EmailSubject,
                    EmailContent = news.EmailContent,
                    PublishDate = news.PublishDate,
                    EndPublishDate = news.EndPublishDate
                }, ct);
                if (result.Failed)
                    throw new InvalidOperationException(string.Join("; ", result.Errors));
                break;
            case nameof(BrokerNewsRemovePayload):
                // A failed removal is rethrown in the same way, so it is retried and can be
                // dead-lettered.
                var removal = await sender.Send(new BrokerNewsRemoveCommand(data.Deserialize<BrokerNewsRemovePayload>()!.NewsId), ct);
                if (removal.Failed)
                    throw new InvalidOperationException(string.Join("; ", removal.Errors));
                break;
            // A ping needs no work and is marked processed.
            case nameof(PingPayload):
                break;
            case nameof(ReportErrorResponsePayload):
                var response = data.Deserialize<ReportErrorResponsePayload>()!;
                logger.LogInformation("[Messaging] Error report {Id} answered: {Response}", response.Id, response.ErrorResponse);
                break;
            default:
                // An unknown type throws, so it goes through the same retries and ends as a dead
                // letter.
                throw new JsonException($"Unknown payload type {type}.");
        }
    }
}
