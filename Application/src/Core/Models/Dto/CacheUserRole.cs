/*
 * Lists one role's permissions within one company, with Perms empty by default.
 */
using System;
using System.Collections.Generic;

namespace Application.Core.Models.Dto;

public class CacheUserRole
{
    public int RoleId { get; set; }
    public Guid CompanyId { get; set; }
    public IEnumerable<string> Perms { get; set; } = [];
}
