/*
 * Describes one dynamic column as a record; only Disabled and DefaultValue can change after
 * creation, while every other property is fixed once initialized.
 */
using System;
using System.Collections.Generic;
using Domain.Hr;

namespace Application.Core.Solid.DynamicColumns;

public record DynamicDxColumn
{
    public bool Disabled { get; set; }
    public string? Caption { get; init; }
    public string? FieldName { get; init; }
    public bool TimeValidate { get; init; }
    public int? HrComponentId { get; init; }
    public ComponentValueType ValueType { get; init; }
    public bool AllowQuickDictElementAdd { get; init; }
    public object? DefaultValue { get; set; }
    public bool Optional { get; init; }
    /// <summary>
    /// Starts as an empty list, so code can add entries without a null check unless an initializer
    /// assigns null.
    /// </summary>
    public ICollection<CustomKeyValuePair> DictionaryValues { get; init; } = new List<CustomKeyValuePair>();
}
