/*
 * Runs once at host startup: in a new service scope it publishes through MediatR every domain
 * message on the entries from GetDomainMessageChanges, then saves and commits in one database
 * transaction, rolling back and rethrowing if any step fails.
 */
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Persistence.Database;

namespace Persistence.Seedwork;

public class PersistenceMessageDispatcher(IServiceScopeFactory _serviceScope) : IHostedService
{
    public async Task StartAsync(CancellationToken cancellationToken)
    {
        var scope = _serviceScope.CreateScope();

        try
        {
            await using var securityContext = scope.ServiceProvider.GetRequiredService<AppDbContext>();
            var mediator = scope.ServiceProvider.GetRequiredService<IPublisher>();

            var domains = securityContext.GetDomainMessageChanges();

            await using var transaction = await securityContext.Database.BeginTransactionAsync(cancellationToken);

            try
            {
                // Checked before publishing, so SaveChangesAsync runs only when at least one
                // message existed; with none, the transaction commits without a save.
                var hasMessages = domains.Any(x => x.DomainMessages.Any());

                var changes = domains.SelectMany(x => x.DomainMessages).ToList();

                foreach (var change in changes)
                    await mediator.Publish(change, cancellationToken);

                if (hasMessages)
                    await securityContext.SaveChangesAsync(cancellationToken);

                await transaction.CommitAsync(cancellationToken);
            }
            catch
            {
                // Failures in publishing or saving undo the transaction before the exception
                // reaches host startup.
                await transaction.RollbackAsync(cancellationToken);
                throw;
            }
        }
        catch
        {
            throw;
        }
        finally
        {
            scope.Dispose();
        }
    }

    /// <summary>
    /// Stopping completes immediately because no work is pending at shutdown.
    /// </summary>
    public Task StopAsync(CancellationToken cancellationToken) => Task.CompletedTask;
}
