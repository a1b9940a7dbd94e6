namespace Domain;

/// <summary>
/// A request type of a company, built on ApplicationBase.
/// </summary>
public class Application : ApplicationBase
{
}
