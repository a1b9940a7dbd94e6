namespace Application.Core.Solid.HrComponent;

/// <summary>
/// An HR component as the cache holds it.
/// </summary>
public interface IHrComponentCacheModel
{
    int Id { get; }
}
