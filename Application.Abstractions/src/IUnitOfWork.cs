/*
 * Declares how pending changes are committed, with overloads that also name caches to reload after
 * the save, plus a separate context for untracked reads.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Application.Abstractions;

public interface IUnitOfWork
{
	Task CompleteAsync(CancellationToken cancellationToken = default);
	/// <summary>
	/// The generic id parameter lets this overload accept keys of any type.
	/// </summary>
	Task CompleteAsync<T>(T id, CacheType cache);
	Task CompleteAsync(DateTime modifiedDate, params CacheType[] cachesToReload);
	/// <summary>
	/// Both DateTime overloads take params CacheType[], so any number of caches can be listed,
	/// including none.
	/// </summary>
	Task CompleteAsync(DateTime modifiedDate, CancellationToken cancellationToken, params CacheType[] cachesToReload);
	Task SaveChangesAsync(CancellationToken cancellationToken = default);
	/// <summary>
	/// The context for reads whose results are not tracked.
	/// </summary>
	IAppDbContext AsNoTracking { get; }
}
