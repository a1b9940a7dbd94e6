/*
 * Pairs a single permission string with the company it applies to.
 */
using System;

namespace Application.Core.Models.Dto;

public class CacheUserAdditionalPerm
{
    public Guid CompanyId { get; set; }
    public string Perm { get; set; }
}
