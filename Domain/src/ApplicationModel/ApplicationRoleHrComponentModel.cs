/*
 * Links an HR component model to an application role under a parent id and records a source. The
 * constructors chain: the four-argument form calls the three-argument one, which calls the
 * two-argument one. Role and parent are set first, then Source, then the HR component id.
 */
using Microsoft.AspNetCore.Identity;

namespace Domain.ApplicationModel
{
    public class ApplicationRoleHrComponentModel
    {
        public HrComponentModel HrComponentModel { get; set; }
        public int HrComponentModelId { get; set; }
        public ApplicationRole ApplicationRole { get; set; }
        public int ApplicationRoleId { get; set; }
        public int ParentId { get; set; }
        public ApplicationRoleHrComponentModelSource Source { get; set; }

        public ApplicationRoleHrComponentModel() { }
        public ApplicationRoleHrComponentModel(int roleId, int parentId, ApplicationRoleHrComponentModelSource src) : this(roleId, parentId)
        {
            Source = src;
        }
        public ApplicationRoleHrComponentModel(int roleId, int parentId)
        {
            ApplicationRoleId = roleId;
            ParentId = parentId;
        }
        public ApplicationRoleHrComponentModel(int hrId, int roleId, int parentId, ApplicationRoleHrComponentModelSource src) : this(roleId, parentId, src)
        {
            HrComponentModelId = hrId;
        }
    }
}
