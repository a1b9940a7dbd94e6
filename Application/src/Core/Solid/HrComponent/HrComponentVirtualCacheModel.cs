/*
 * A cached component that adds a link to a base component, both as an object and as an id.
 */
namespace Application.Core.Solid.HrComponent;

public class HrComponentVirtualCacheModel : HrComponentCacheModel
{
    public HrComponentCacheModel? Base { get; init;}

    public int BaseId { get; init;}
}
