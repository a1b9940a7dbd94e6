namespace Application.CaApplication.Common.Interfaces;

/// <summary>
/// Marks a request that is not logged at all.
/// </summary>
public interface ISkipLoggingBehaviour
{
}
