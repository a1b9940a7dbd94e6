namespace Application.BaseModels.Resources;

public class AccommodationRequestResource
{
    public int Id { get; set; }
}
