namespace Application.DevExtreme;

/// <summary>
/// A POST body that carries the grid's load options as one JSON string.
/// </summary>
public class DxStringBody
{
    public string Body { get; set; }
}
