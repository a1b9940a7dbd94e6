/*
 * Every method works on the PushDeviceTokens set of the one injected context. Rows are matched
 * either by the token string, which is how send results arrive, or by the user and device pair.
 * RegisterOrUpdateAsync keeps one row per pair and takes the token away from any other pair. The
 * send-result methods stamp every row that holds a reported token. CleanupAsync removes rows past
 * either of two cutoffs.
 */
using Application.Abstractions;
using Application.CaApplication.PushTokens;
using Domain;
using Microsoft.EntityFrameworkCore;

namespace Infrastructure.Services;

/// <summary>
/// Keeps the push tokens of users' devices. Changes are tracked only; the caller saves them
/// through the unit of work, except CleanupAsync, which deletes at once.
/// </summary>
internal sealed class PushTokenService : IPushTokenService
{
    /// <summary>
    /// Every method uses this one context, so tracked changes from several calls in a scope build
    /// up until a single save commits them together.
    /// </summary>
    private readonly IAppDbContext _context;

    public PushTokenService(IAppDbContext context)
    {
        _context = context;
    }

    /// <summary>
    /// Ends in one of three outcomes for the caller's (UserId, DeviceId) row: added, token
    /// replaced, or only touched. Example: a phone that held token A and now registers B takes the
    /// ReplaceToken branch.
    /// </summary>
    public async Task RegisterOrUpdateAsync(RegisterPushTokenRequest req, CancellationToken ct)
    {
        // A token now held by another device of any user is no longer theirs; a token is held by
        // one row only (unique index), so their row goes.
        var others = await _context.PushDeviceTokens
            .Where(t => t.Token == req.Token && (t.UserId != req.UserId || t.DeviceId != req.DeviceId))
            .ToListAsync(ct);
        _context.PushDeviceTokens.RemoveRange(others);

        // The first query left out this user and device pair, so the row found here is never one
        // just marked for removal.
        var existing = await _context.PushDeviceTokens
            .FirstOrDefaultAsync(t => t.UserId == req.UserId && t.DeviceId == req.DeviceId, ct);
        if (existing is null)
            _context.PushDeviceTokens.Add(new PushDeviceToken(req.UserId, req.Platform, req.Token, req.DeviceId));
        else if (existing.Token != req.Token || !existing.IsActive)
            existing.ReplaceToken(req.Token);
        else
            existing.TouchSeen();
    }

    public async Task<IReadOnlyList<string>> GetActiveTokensAsync(string userId, CancellationToken ct)
        => await _context.PushDeviceTokens
            .Where(t => t.UserId == userId && t.InvalidatedAtUtc == null)
            .Select(t => t.Token)
            .ToListAsync(ct);

    public async Task InvalidateByTokenAsync(string token, TokenInvalidateReason reason, string errorCode, CancellationToken ct)
    {
        foreach (var pushToken in await _context.PushDeviceTokens.Where(t => t.Token == token).ToListAsync(ct))
            pushToken.Invalidate(reason, errorCode);
    }

    public async Task InvalidateByDeviceAsync(string userId, string deviceId, TokenInvalidateReason reason, CancellationToken ct)
    {
        foreach (var pushToken in await _context.PushDeviceTokens.Where(t => t.UserId == userId && t.DeviceId == deviceId).ToListAsync(ct))
            pushToken.Invalidate(reason);
    }

    public Task MarkFcmSendResultAsync(string token, FcmSendOutcome outcome, CancellationToken ct)
        => MarkFcmSendResultsAsync([token], outcome, ct);

    public async Task MarkFcmSendResultsAsync(IEnumerable<string> tokens, FcmSendOutcome outcome, CancellationToken ct)
    {
        // Materialising once turns Contains into an IN list in SQL. An empty input matches no rows
        // and changes nothing, and a token repeated in the input still loads its rows once.
        var list = tokens.ToList();
        foreach (var pushToken in await _context.PushDeviceTokens.Where(t => list.Contains(t.Token)).ToListAsync(ct))
        {
            switch (outcome.Kind)
            {
                case FcmSendOutcomeKind.Success:
                    pushToken.TouchSeen();
                    break;
                case FcmSendOutcomeKind.InvalidToken:
                    pushToken.MarkFailure(outcome.ErrorCode);
                    pushToken.Invalidate(TokenInvalidateReason.Invalid, outcome.ErrorCode);
                    break;
                // Any other outcome only records the failure, and Invalidate is not called.
                default:
                    pushToken.MarkFailure(outcome.ErrorCode);
                    break;
            }
        }
    }

    /// <summary>
    /// Example: with invalidRetention of 7 days, a row invalidated 8 days before now is deleted,
    /// and one invalidated 6 days before stays unless its LastSeenAtUtc is older than now minus
    /// inactiveRetention. Returns the deleted count. Entities already tracked by the context are
    /// not updated.
    /// </summary>
    public Task<int> CleanupAsync(DateTime now, TimeSpan invalidRetention, TimeSpan inactiveRetention, CancellationToken ct)
    {
        var invalidBefore = now - invalidRetention;
        var inactiveBefore = now - inactiveRetention;
        return _context.PushDeviceTokens
            .Where(t => (t.InvalidatedAtUtc != null && t.InvalidatedAtUtc < invalidBefore) || t.LastSeenAtUtc < inactiveBefore)
            .ExecuteDeleteAsync(ct);
    }
}
