/*
 * Binds one action parameter from a multipart form field whose value is a JSON string. The field
 * name is the bound property's name, matched case-insensitively.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Domain.Helpers;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.ModelBinding;

namespace Application.Core.Binders;

public class FormToJsonDeserialization<T> : IModelBinder
{
    public Task BindModelAsync(ModelBindingContext bindingContext)
    {
        if (bindingContext == null) throw new ArgumentNullException(nameof(bindingContext));

        var form = bindingContext.HttpContext.Request.Form;

        var propName = bindingContext.ModelMetadata.PropertyName;
        
        // A form key "filters" matches property "Filters". Invalid JSON makes Deserialize throw
        // JsonException.
        if (TryGetValueCaseInsensitive(form, propName, out var stringValue))
        {
            var model = System.Text.Json.JsonSerializer.Deserialize<T>(stringValue, Constants.CaseInsensitiveDeserializationOption);
            bindingContext.Result = ModelBindingResult.Success(model);
        }
        else
        {
            // A missing or blank field still counts as a successful bind, with default(T), so the
            // action receives null or zero instead of a model error.
            bindingContext.Result = ModelBindingResult.Success(default(T));
        }

        return Task.CompletedTask;
    }
    
    private static bool TryGetValueCaseInsensitive(IFormCollection form, string propertyName, out string value)
    {
        // With no match, FirstOrDefault yields a default pair whose Value converts to a null
        // string, so the method returns false.
        value = form.FirstOrDefault(x => x.Key.Equals(propertyName, StringComparison.OrdinalIgnoreCase)).Value;
        return !String.IsNullOrWhiteSpace(value);
    }
}
