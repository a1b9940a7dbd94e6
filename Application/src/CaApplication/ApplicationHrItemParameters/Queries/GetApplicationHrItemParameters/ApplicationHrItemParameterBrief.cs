/*
 * Read model returned by the parameter list query: a row's id, its element id and an optional
 * parent element id, all set through the constructor.
 */
namespace Application.CaApplication.ApplicationHrItemParameters.Queries.GetApplicationHrItemParameters;

public class ApplicationHrItemParameterBrief
{
    public ApplicationHrItemParameterBrief(int id, int elementId, int? elementParentId)
    {
        Id = id;
        ElementId = elementId;
        ElementParentId = elementParentId;
    }

    public int Id { get; set; }

    public int ElementId { get; set; }

    public int? ElementParentId { get; set; }
}
