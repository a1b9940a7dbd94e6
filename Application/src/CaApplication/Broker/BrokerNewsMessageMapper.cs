/*
 * Copies a BrokerNewsMessage's values onto an existing BrokerNews entity through a
 * Mapperly-generated method, with a helper that turns UTC timestamps into local time.
 */
using Domain.Broker;
using Riok.Mapperly.Abstractions;

namespace Application.CaApplication.Broker;

[Mapper]
public static partial class BrokerNewsMessageMapper
{
    public static partial void ApplyUpdate(this BrokerNews target, BrokerNewsMessage source);


    /// <summary>
    /// SpecifyKind relabels the value as UTC without shifting it, so ToLocalTime treats Unspecified
    /// input as UTC too.
    /// </summary>
    private static DateTime MapFromUtcToLocalTime(DateTime source) =>
        DateTime.SpecifyKind(source, DateTimeKind.Utc).ToLocalTime();
}
