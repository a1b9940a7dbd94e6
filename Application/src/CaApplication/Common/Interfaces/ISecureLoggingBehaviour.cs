namespace Application.CaApplication.Common.Interfaces;

/// <summary>
/// Marks a request whose content is not written to the log; only its name and caller are.
/// </summary>
public interface ISecureLoggingBehaviour
{
}
