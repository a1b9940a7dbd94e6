/*
 * Pairs a list of user contacts with a list of groups for one response; the parameterless
 * constructor leaves both null.
 */
using Application.Controllers.Resources;

namespace Application.Controllers.ViewModels;

public class UsersGroupsViewModel(IList<AdministrationUserContactResource> users, IList<GroupResource> groups)
{
    public UsersGroupsViewModel() : this(null, null)
    {
    }

    public IList<AdministrationUserContactResource> Users { get; set; } = users;
    public IList<GroupResource> Groups { get; set; } = groups;
}
