/*
 * Stamps audit values onto tracked entities just before a save. The synchronous and asynchronous
 * save hooks both run the same UpdateEntities and then pass the result on unchanged, so the values
 * are already on the entities when EF builds its commands. The user id and the current time are
 * read from the injected services at each save.
 */
using Application.Abstractions;
using Domain.Abstractions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;

namespace Persistence.Interceptors;

/// <summary>
/// Fills the audit fields of IBaseAuditableEntity rows before each save: Created and CreatedBy on
/// insert, LastModified and LastModifiedBy on update, each only where the code left it unset.
/// </summary>
public class AuditableEntitySaveChangesInterceptor(ICurrentUserService currentUserService, IDateTime dateTime)
    : SaveChangesInterceptor
{
    public override InterceptionResult<int> SavingChanges(DbContextEventData eventData, InterceptionResult<int> result)
    {
        UpdateEntities(eventData.Context);
        return base.SavingChanges(eventData, result);
    }

    public override ValueTask<InterceptionResult<int>> SavingChangesAsync(DbContextEventData eventData,
        InterceptionResult<int> result, CancellationToken cancellationToken = default)
    {
        UpdateEntities(eventData.Context);
        return base.SavingChangesAsync(eventData, result, cancellationToken);
    }

    private void UpdateEntities(DbContext? context)
    {
        // With no context there is nothing to stamp, and the save goes on unchanged.
        if (context == null)
            return;

        foreach (var entry in context.ChangeTracker.Entries<IBaseAuditableEntity>())
        {
            if (entry.State == EntityState.Added)
            {
                // Created is set only while it still holds default(DateTime), and CreatedBy only
                // while it is null, so values the caller gave survive. A null UserId leaves
                // CreatedBy null.
                if (entry.Entity.Created == default)
                    entry.Entity.Created = dateTime.Now;
                entry.Entity.CreatedBy ??= currentUserService.UserId;
            }
            else if (entry.State == EntityState.Modified)
            {
                // IsModified is true when the caller itself changed LastModified in this unit of
                // work, and then their value is kept. Otherwise it is overwritten with now.
                // Deleted and Unchanged entries are never stamped.
                if (!entry.Property(nameof(IBaseAuditableEntity.LastModified)).IsModified)
                    entry.Entity.LastModified = dateTime.Now;
                if (!entry.Property(nameof(IBaseAuditableEntity.LastModifiedBy)).IsModified)
                    entry.Entity.LastModifiedBy = currentUserService.UserId;
            }
        }
    }
}
