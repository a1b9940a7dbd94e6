/*
 * Holds an element's identifier together with an order number kept as a string.
 */
namespace Application.Core.Models;

public class DictionaryElement
{
    public int Id { get; set; }
    public string OrderNumber { get; set; }
}
