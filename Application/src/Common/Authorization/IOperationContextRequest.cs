namespace Application.Common.Authorization;

/// <summary>
/// A request that names the application operation it belongs to.
/// </summary>
public interface IOperationContextRequest
{
    ApplicationOperation Operation { get; }
}
