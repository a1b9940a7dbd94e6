/*
 * Builds DataSourceLoadOptions from request values: DevExtreme's parser fills the standard
 * options, then the two extra flags are read by name.
 */
using System.Linq;
using System.Threading.Tasks;
using DevExtreme.AspNet.Data.Helpers;
using Microsoft.AspNetCore.Mvc.ModelBinding;

namespace Application.DevExtreme;

public class DataSourceLoadOptionsBinder : IModelBinder
{
    public Task BindModelAsync(ModelBindingContext bindingContext)
    {
        var model = new DataSourceLoadOptions();

        // The parser asks for each key it needs, and an absent key yields null.
        DataSourceLoadOptionsParser.Parse(model, key =>
            bindingContext.ValueProvider.GetValue(key).FirstOrDefault());

        var showNullValues = bindingContext.ValueProvider.GetValue("showNullValues").FirstOrDefault();
        // For both flags, a missing or blank value leaves the flag null; otherwise
        // Convert.ToBoolean accepts only true or false in any case and throws on anything else.
        if (!string.IsNullOrWhiteSpace(showNullValues))
        {
            model.ShowNullValues = System.Convert.ToBoolean(showNullValues);
        }

        var onlySettled = bindingContext.ValueProvider.GetValue("onlySettled").FirstOrDefault();
        if (!string.IsNullOrWhiteSpace(onlySettled))
        {
            model.OnlySettled = System.Convert.ToBoolean(onlySettled);
        }

        bindingContext.Result = ModelBindingResult.Success(model);
        return Task.CompletedTask;
    }
}
