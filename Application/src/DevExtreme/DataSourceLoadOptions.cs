/*
 * DevExtreme load options with two optional flags, filled in by DataSourceLoadOptionsBinder.
 */
using Microsoft.AspNetCore.Mvc;

namespace Application.DevExtreme;

[ModelBinder(BinderType = typeof(DataSourceLoadOptionsBinder))]
public class DataSourceLoadOptions : global::DevExtreme.AspNet.Data.DataSourceLoadOptionsBase
{
    public bool? ShowNullValues { get; set; }

    public bool? OnlySettled { get; set; }
}
