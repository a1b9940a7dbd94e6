/*
 * Describes a file-manager entry: its optional parent and file ids, path, owner, creation and open
 * dates, and opened flag. It also supplies the access rule used to check who may reach it.
 */
using Domain.Abstractions;
using Domain.Auth;
using System;
using System.Collections.Immutable;

namespace Application.Core.Models.Dto;

public class FileManagerDto: IAccessCheckable
{
    public int Id { get; set; }
    public int? ParentId { get; set; }
    public int? FileId { get; set; }
    public string Path { get; set; }
    public string FileName { get; set; }
    public string UserName { get; set; }
    public string UserId { get; set; }
    public DateTime? CreatedDate { get; set; }
    public DateTime? OpenDate { get; set; }
    public bool Opened { get; set; }
    /// <summary>
    /// Ignores accessType. Every call returns a new rule that requires explicit access, names
    /// UserId as owner and allows only the RW and W permissions.
    /// </summary>
    public ApplicationAccessRule GetResourceAccess(string accessType = null)
        => new()
        {
            DefaultBehaviour = ApplicationAccessDefaultBehaviour.RequireExplicitAccess,
            OwnerId = UserId,
            AllowedPermissions = ImmutableHashSet.Create("RW", "W")
        };
}
