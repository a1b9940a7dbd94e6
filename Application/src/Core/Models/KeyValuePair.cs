/*
 * A simple string key and string value pair.
 */
namespace Application.Core.Models;

public class KeyValuePair
{
    public string Key { get; set; }
    public string Value { get; set; }
}
