/*
 * Role entry of an HR component resource with a role id, an optional parent id and a source. The
 * two-argument constructor sets id and source and leaves ParentId null.
 */
using Domain.ApplicationModel;
using Newtonsoft.Json;

namespace Application.Controllers.Resources
{
    public class HrComponentModelRoleResource
    {
        public int Id { get; set; }
        public int? ParentId { get; set; }
        public ApplicationRoleHrComponentModelSource Source { get; set; }

        public HrComponentModelRoleResource()
        {
        }

        public HrComponentModelRoleResource(int id, ApplicationRoleHrComponentModelSource source)
        {
            Id = id;
            Source = source;
        }
    }
}
