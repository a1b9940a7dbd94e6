/*
 * Import payload of users and groups, where each group carries a numeric foreign id, a string
 * foreign id, a name and its membership entries.
 */
using System.Collections.Generic;
using Domain;

namespace Application.Controllers.Resources;

public class PublicImportModel
{
    /// <summary>
    /// Both lists start empty rather than null.
    /// </summary>
    public List<PublicImportUserModel> Users  { get; set; } = new List<PublicImportUserModel>();
    public List<PublicImportGroupModel> Groups { get; set; } = new List<PublicImportGroupModel>();
}

public class PublicImportGroupModel
{
    public int                              ForeignId       { get; set; }
    public string                           ForeignIdGuid   { get; set; }
    public string                           Name            { get; set; }
    public List<SynchronizationUserGroup>               Users           { get; set; } = 
        new List<SynchronizationUserGroup>();
}
