/*
 * Disposing this wrapper, for example at the end of a using block, returns its builder to
 * StringBuilderPool.
 */
using System;
using System.Text;

namespace Domain.StringBuilderPools;

public readonly record struct PooledStringBuilder(StringBuilder Builder) : IDisposable
{
    public void Dispose()
    {
        StringBuilderPool.ReturnToPool(this.Builder);
    }
}
