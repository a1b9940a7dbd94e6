/*
 * Describes one deputy assignment: the deputy's user Id, the IDates period and the covered group
 * Ids, which default to empty.
 */
using Domain.Abstractions;
using System;
using System.Collections.Generic;

namespace Application.Core.Models.Dto;

public class ApplicationUserDeputyStructureDto : IDates
{
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
    public string UserId { get; set; }

    public IReadOnlyCollection<int> GroupIds { get; set; } = [];
}
