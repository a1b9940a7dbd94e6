using Microsoft.AspNetCore.Mvc.ApplicationModels;
using Microsoft.AspNetCore.Mvc.ModelBinding;

namespace Application.DevExtreme;

/// <summary>
/// Binds the action's complex parameters from the query string, where a DevExtreme data source sends
/// its load parameters on GET (an API controller would otherwise read them from the body).
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public class DevExtremeQueryLoadAttribute : Attribute, IActionModelConvention
{
    public void Apply(ActionModel action)
    {
        foreach (var parameter in action.Parameters)
        {
            if (parameter.BindingInfo?.BindingSource == BindingSource.Body)
                parameter.BindingInfo.BindingSource = BindingSource.Query;
        }
    }
}
