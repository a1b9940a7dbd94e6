/*
 * Plain data holder pairing a role id with the kind of access that role has to a report.
 */
using Domain.Abstractions;
using Domain.Enums;
using System.Net.Http;
using System.Text.Json;

namespace Application.CaApplication.Reports
{
    public class ReportAccessRoleItem
    {
        public int RoleId { get; set; }
        public ReportAccessRoleType AccessRoleType { get; set; }
    }
}
