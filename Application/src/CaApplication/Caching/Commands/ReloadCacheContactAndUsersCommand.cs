/*
 * Immutable command record carrying only a company id, marked as a command through ICommand.
 */
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Caching.Commands;

public sealed record ReloadCacheContactAndUsersCommand( Guid CompanyId ) : ICommand;
