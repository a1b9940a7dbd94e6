/*
 * Reports through a single call whether caching is switched off.
 */
namespace Application.Core.Helpers;

public interface ICacheSettingsManager
{
    bool Disabled();
}
