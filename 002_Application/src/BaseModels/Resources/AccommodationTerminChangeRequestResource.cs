namespace Application.BaseModels.Resources;

public class AccommodationTerminChangeRequestResource
{
    public int Id { get; set; }
}
