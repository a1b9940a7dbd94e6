using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;

namespace Domain.ComplexTypes;

/// <summary>
/// Kompleksowy typ policzalny do pracy najczęściej z FromSql- https://learn.microsoft.com/en-us/ef/core/what-is-new/ef-core-5.0/whatsnew#user-defined-primitive-types
/// </summary>
[ComplexType]
public sealed record HrComponentElementParent(
    [property: Column("comp_id"), Description("id składnika")] int? Id,
    [property: Column("comp_parent_id"), Description("Id wyłączonego z podsumowania elementu który jest sumowany i występuje na listach")]  int? ParentId);
