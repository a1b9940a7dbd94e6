/*
 * Immutable record that holds a date value as a string, with an optional Guid string and
 * start-date flag that both default to null.
 */
using System;

namespace Application.CaApplication.HrComponent.Dto
{
    public sealed record ElementDateBrief(
         string Value,
         string? Guid = null,
         bool? IsStartDateField = null
    );
}
