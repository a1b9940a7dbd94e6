/*
 * Base contract for every cache: it loads from a database context, and listener notification is
 * off by default.
 */
using Application.Abstractions;

namespace Application.Core.Solid.Cache;

public interface ICacheMain
{
    Task Load(IAppDbContext context, bool notifyListeners = false);
}
