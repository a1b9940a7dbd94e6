namespace Application.BaseModels.Resources;

public class AutoPopulateAccommodationRequestResource
{
}
