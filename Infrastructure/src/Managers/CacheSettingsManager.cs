/*
 * Reports whether caching is turned off, reading the value once from the bound CacheOptions at
 * construction.
 */
using Application.Core.Configuration;
using Application.Core.Helpers;
using Microsoft.Extensions.Options;

namespace Infrastructure.Managers;

internal sealed class CacheSettingsManager : ICacheSettingsManager
{
    private readonly CacheOptions _cacheSettings;
    
    public CacheSettingsManager(IOptions<CacheOptions> cacheSettings)
    {
        _cacheSettings = cacheSettings.Value;
    }
    
    /// <summary>
    /// A null options value yields false, so caching stays on.
    /// </summary>
    public bool Disabled() => _cacheSettings?.DisableCache == true;
}
