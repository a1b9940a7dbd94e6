/*
 * Joins every error message from all model-state entries into one space-separated string; with no
 * errors, it returns an empty string.
 */
using System.Linq;
using Microsoft.AspNetCore.Mvc.ModelBinding;

namespace Application.Core.Helpers;

public static class ModelStateDictionaryExtensions
{
    public static string GetMessage(this ModelStateDictionary modelState)
        => string.Join(
            " ",
            modelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage)
        );
}
