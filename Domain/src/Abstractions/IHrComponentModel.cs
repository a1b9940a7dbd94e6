namespace Domain.Abstractions;

/// <summary>
/// The definition of an HR data field as the caches read it.
/// </summary>
public interface IHrComponentModel
{
    int Id { get; }
    string Name { get; set; }
}
