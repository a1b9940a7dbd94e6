namespace Application.BaseModels.Resources;

public class AccommodationRequestAdminResource
{
    public int Id { get; set; }
}
