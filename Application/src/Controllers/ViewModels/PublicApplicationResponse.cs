/*
 * A sealed response with an id, a name, an optional Description and a TimeRequired flag.
 */
namespace Application.Controllers.ViewModels;

public sealed class PublicApplicationResponse
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string? Description { get; set; }
    public bool TimeRequired { get; set; }
}
