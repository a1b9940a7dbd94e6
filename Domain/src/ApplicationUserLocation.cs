/*
 * Stores one recorded latitude and longitude point for a user in a company, typed by location kind
 * and time-stamped at creation.
 */
using Domain.Common;

namespace Domain;

public class ApplicationUserLocation
{
    public int Id { get; set; }
    
    public double Latitude { get; set; }
    
    public double Longitude { get; set; }
    
    public DateTime CreatedDate { get; set; }

    public ApplicationUserLocationType LocationType { get; set; }
    
    public Guid CompanyId { get; set; }
    public Company Company { get; set; }
    
    public string UserId { get; set; }
    public ApplicationUser User { get; set; }
    
    public ApplicationUserLocation()
    {
        CreatedDate = DateTime.Now;
    }

    /// <summary>
    /// Chains to the parameterless constructor so CreatedDate is set to local time, then copies the
    /// coordinates and the company, user and type fields.
    /// </summary>
    public ApplicationUserLocation(Coordinates coordinates, Guid companyId, string userId,
        ApplicationUserLocationType type) : this()
    {
        Latitude = coordinates.Latitude;
        Longitude = coordinates.Longitude;
        CompanyId = companyId;
        UserId = userId;
        LocationType = type;
    }
}
