/*
 * Delays creating the AutoTranslateInterceptor until the first save hook reaches this wrapper,
 * then forwards every save hook to that instance. The factory runs at most once, and the _resolved
 * flag records that it ran. A null result is therefore remembered, and every later call falls back
 * to the base SaveChangesInterceptor behaviour.
 */
namespace lanreRex.Translate.EntityFramework;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;

/// <summary>
/// A lazy wrapper around AutoTranslateInterceptor that resolves the interceptor
/// from the service provider only when needed. This avoids circular dependency
/// between DbContext and the interceptor during DI registration.
/// </summary>
public class LazyAutoTranslateInterceptor : SaveChangesInterceptor
{
    private readonly Func<AutoTranslateInterceptor> _interceptorFactory;
    private AutoTranslateInterceptor? _interceptor;
    /// <summary>
    /// Tracked apart from the null check on _interceptor so that a factory returning null is not
    /// called again.
    /// </summary>
    private bool _resolved;

    public LazyAutoTranslateInterceptor(Func<AutoTranslateInterceptor> interceptorFactory)
    {
        ArgumentNullException.ThrowIfNull(interceptorFactory);
        this._interceptorFactory = interceptorFactory;
    }

    private AutoTranslateInterceptor? GetInterceptor()
    {
        if (!_resolved)
        {
            // Resolution happens on whichever hook fires first, which may be a failure hook as
            // well as a saving hook.
            _interceptor = _interceptorFactory();
            _resolved = true;
        }

        return _interceptor;
    }

    public override InterceptionResult<int> SavingChanges(
        DbContextEventData eventData,
        InterceptionResult<int> result)
    {
        var interceptor = GetInterceptor();
        // The null-conditional call gives null only when no interceptor was resolved, so ?? never
        // replaces a real result from the interceptor.
        return interceptor?.SavingChanges(eventData, result) ?? base.SavingChanges(eventData, result);
    }

    public override async ValueTask<InterceptionResult<int>> SavingChangesAsync(
        DbContextEventData eventData,
        InterceptionResult<int> result,
        CancellationToken cancellationToken = default)
    {
        var interceptor = GetInterceptor();
        // The async hooks branch explicitly because a null-conditional call cannot be awaited.
        return interceptor is not null
            ? await interceptor.SavingChangesAsync(eventData, result, cancellationToken)
            : await base.SavingChangesAsync(eventData, result, cancellationToken);
    }

    public override int SavedChanges(SaveChangesCompletedEventData eventData, int result)
    {
        var interceptor = GetInterceptor();
        return interceptor?.SavedChanges(eventData, result) ?? base.SavedChanges(eventData, result);
    }

    public override async ValueTask<int> SavedChangesAsync(SaveChangesCompletedEventData eventData, int result, CancellationToken cancellationToken = default)
    {
        var interceptor = GetInterceptor();
        return interceptor is not null
            ? await interceptor.SavedChangesAsync(eventData, result, cancellationToken)
            : await base.SavedChangesAsync(eventData, result, cancellationToken);
    }

    /// <summary>
    /// Failure hooks are forwarded the same way, so the resolved interceptor receives failed saves
    /// too.
    /// </summary>
    public override void SaveChangesFailed(DbContextErrorEventData eventData)
    {
        var interceptor = GetInterceptor();
        if (interceptor is not null)
        {
            interceptor.SaveChangesFailed(eventData);
        }
        else
        {
            base.SaveChangesFailed(eventData);
        }
    }

    public override async Task SaveChangesFailedAsync(
        DbContextErrorEventData eventData,
        CancellationToken cancellationToken = default)
    {
        var interceptor = GetInterceptor();
        if (interceptor is not null)
        {
            await interceptor.SaveChangesFailedAsync(eventData, cancellationToken);
        }
        else
        {
            await base.SaveChangesFailedAsync(eventData, cancellationToken);
        }
    }
}
