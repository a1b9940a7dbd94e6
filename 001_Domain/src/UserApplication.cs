using Domain.Abstractions;

namespace Domain;

/// <summary>
/// A request filed by a user for one request type (Application).
/// </summary>
public class UserApplication : UserApplicationCore
{
    public Application Application { get; set; }
}
