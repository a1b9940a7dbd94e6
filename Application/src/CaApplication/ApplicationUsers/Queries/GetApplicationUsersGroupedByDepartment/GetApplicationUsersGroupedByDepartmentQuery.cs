/*
 * Declares a MediatR request whose handler answers with a collection of
 * ApplicationUserGroupedByDepartmentContainer values, built from group ids, role names, two flags
 * and an optional region key.
 */
using MediatR;
using Microsoft.EntityFrameworkCore;
using Application.Controllers.Resources;
using Newtonsoft.Json;
using System.Dynamic;
using System.Collections.Generic;

namespace Application.CaApplication.ApplicationUsers.Queries.GetApplicationUsersGroupedByDepartment;

/// <summary>
/// Region is the only optional parameter, so callers may omit it and it then arrives as null.
/// </summary>
public record GetApplicationUsersGroupedByDepartmentQuery(
    ICollection<int> FilterGroupIds,
    bool LoadAllForce,
    bool SkipDisabled,
    ICollection<string> FilterByUserRoles,
    GroupedUsersParamsFilterKey? Region = default) :
IRequest<ICollection<ApplicationUserGroupedByDepartmentContainer>>;
