namespace Application.CaApplication.Resources.DTO;

/// <summary>
/// One handover record of a resource to a worker.
/// </summary>
public class ResourceUserViewModel
{
    public int Id { get; init; }

    public string OwnerId { get; init; } = null!;

    public bool IsMaterialResponsibilityDocumentUploaded { get; set; }

    public List<AdditionalFieldValueViewModel> AdditionalValues { get; init; } = [];
}
