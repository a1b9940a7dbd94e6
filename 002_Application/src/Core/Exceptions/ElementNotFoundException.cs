namespace Application.Core.Exceptions;

public class ElementNotFoundException : Exception
{
    public ElementNotFoundException(int elementId)
        : base($"Element {elementId} not found.")
    {
    }
}
