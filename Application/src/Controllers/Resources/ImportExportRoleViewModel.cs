/*
 * Request models that pair a user id with either one import source user id or a list of export
 * target user ids.
 */
using Application.Core.Models;
using System.Collections.Generic;

namespace Application.Controllers.Resources
{
    public class ImportRoleViewModel
    {
        public string ApplicationUserId { get; set; }
        public string ImportApplicationUserId { get; set; }
    }

    public class ExportRoleViewModel
    {
        public string ApplicationUserId { get; set; }
        public List<string> ExportApplicationsUserIds { get; set; }
    }
}
