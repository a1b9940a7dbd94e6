using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Application.Controllers.Resources;
using Domain.Helpers;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.ModelBinding;

namespace Application.Core.Binders;

/// <summary>
/// Rebuilds nested JSON from flat form keys such as "items[0][name]" or "a.b", then deserializes it
/// into CreateUserApplicationResource.
/// </summary>
public class PolymorphicJsonFromFormModelBinder : IModelBinder
{
    public Task BindModelAsync(ModelBindingContext bindingContext)
    {
        var form = bindingContext.HttpContext.Request.Form;
        var files = form.Files; // List<IFormFile>
        var jsonData = new Dictionary<string, object>();

        foreach (var key in form.Keys)
        {
            // A list cannot hold more elements than there are form entries describing it
            if (KeyToSegments(key).Any(s => int.TryParse(s, out var i) && (i < 0 || i >= form.Count)))
                throw new System.InvalidOperationException("Array index in form key is out of range. Check key structure.");

            var rawValue = form[key];
            InsertValue(jsonData, key, rawValue.ToString());
        }

        // The result goes through JSON so the nested dictionaries and lists map onto the target
        // type.
        var json = JsonSerializer.Serialize(jsonData);
        var dto = JsonSerializer.Deserialize<CreateUserApplicationResource>(json);
        // If the form files are not a List<IFormFile>, Files ends up null.
        dto.Files = files as List<IFormFile>;
        

        bindingContext.Result = ModelBindingResult.Success(dto);
        return Task.CompletedTask;
    }

    private void InsertValue(Dictionary<string, object> rootDict, string key, string rawValue)
    {
        var segments = KeyToSegments(key);
        InsertSegments(rootDict, segments, rawValue);
    }

    /// <summary>
    /// Walks the key one segment at a time, creating dictionaries or lists as needed. For example,
    /// ["Items","1","Name"] creates Items as a list, pads the list to index 1, and sets Name on
    /// that element.
    /// </summary>
    private void InsertSegments(object current, List<string> segments, string rawValue)
    {
        if (segments.Count == 0)
            return;

        var segment = segments[0];
        var isLast = segments.Count == 1;

        var nextSegments = segments.Skip(1).ToList();
        var isEmptyObject = nextSegments.Count == 0;

        // Convert if last segment
        object valueToAssign = isLast ? ConvertToBestType(rawValue) : null;

        // Check for numeric index (array element)
        if (int.TryParse(segment, out int index))
        {
            // We are assuming that 'current' is a List<object>
            if (!(current is List<object> list))
                throw new System.InvalidOperationException("Encountered array index, but current structure is not a list. Check key structure.");

            // Ensure the list is long enough
            while (list.Count <= index)
                list.Add(isEmptyObject ? null : new Dictionary<string, object>());

            if (isLast)
            {
                // A later duplicate key replaces the earlier value.
                list[index] = valueToAssign;
                return;
            }

            // prepare nested dict if needed
            if (list[index] == null)
                list[index] = new Dictionary<string, object>();

            // Fails if the same index was first given a plain value and is now used as an object.
            var nestedDict = list[index] as Dictionary<string, object>;
            if (nestedDict is null)
                throw new System.InvalidOperationException("Expected a dictionary for nested object inside array.");

            // Recursively insert with remaining segments
            InsertSegments(nestedDict, nextSegments, rawValue);
            return;
        }
        // Not a numeric index
        segment = segment.ToUpperFirstLetter();

        // Handle dictionary
        if (!(current is Dictionary<string, object> dict))
        {
            // If it is not a dictionary currently, then we auto-construct as needed
            dict = new Dictionary<string, object>();
        }

        // When current is not a dictionary, the new dictionary is not linked to anything, so
        // values written to it are dropped.
        if (isLast)
        {
            dict[segment] = valueToAssign;
            return;
        }

        // if the key doesn't exist, decide whether we should be a Dictionary or a List
        if (!dict.TryGetValue(segment, out var nextValue) || nextValue == null)
        {
            // Check if the next segment is definitely a list index (e.g. "0", "1", "2"...)
            if (nextSegments.Count > 0 && int.TryParse(nextSegments[0], out int _))
            {
                // next segment is a numeric index => we expect this dictionary key to hold a List
                nextValue = new List<object>();
            }
            else
            {
                // Otherwise, default to dictionary for nested object
                nextValue = new Dictionary<string, object>();
            }
            dict[segment] = nextValue;
        }

        // Recursive
        InsertSegments(nextValue, nextSegments, rawValue);
    }
    
    /// <summary>
    /// Converts "a[0][b]" or "a[0].b" into ["a","0","b"]. Empty segments are removed.
    /// </summary>
    private List<string> KeyToSegments(string key)
    {
        key = key.Replace("][", ".");
        key = key.Replace("[", ".");
        key = key.Replace("]", "");
        return key.Split('.', StringSplitOptions.RemoveEmptyEntries).ToList();
    }

    /// <summary>
    /// Tries long, then double, then bool, so "1" becomes a long and "1.5" a double. The value "[]"
    /// becomes an empty list.
    /// </summary>
    private object ConvertToBestType(string rawValue)
    {
        if (string.IsNullOrEmpty(rawValue))
            return rawValue;

        if (rawValue.Trim() == "[]")
            return new List<object>();
        
        if (long.TryParse(rawValue, out var lng))
            return lng;

        // Parsing uses the current culture, so the decimal separator follows the server's locale.
        if (double.TryParse(rawValue, out var dbl))
            return dbl;

        if (bool.TryParse(rawValue, out var bln))
            return bln;

        return rawValue;
    }
}
