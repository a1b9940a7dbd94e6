/*
 * Associates a role id with an optional application; RoleId is a plain number with no navigation
 * property.
 */
using lanreRex.Translate.Attributes;
using System.ComponentModel.DataAnnotations;

namespace Domain;

public class ApplicationHideAccountingRole
{
    public int Id { get; set; }
    public int RoleId { get; set; }
    public int? ApplicationId { get; set; }
    public Application Application { get; set; }
}
