/*
 * Stores a named geographic point for a company: latitude, longitude and an accuracy value, with a
 * fixed default name and an empty description.
 */
using Domain.Common;
using System.ComponentModel.DataAnnotations;

namespace Domain;

public class CompanyLocalization
{
  public int Id { get; set; }
  public Guid CompanyId { get; set; }
  public Company Company { get; set; }
  public double Latitude { get; set; }
  public double Longitude { get; set; }
  public int Accuracy { get; set; }
  /// <summary>
  /// Builds a new Coordinates from the three current fields on each call.
  /// </summary>
  public Coordinates ToCoordinates() => new(Latitude, Longitude, Accuracy);

  [MaxLength(512)] public string Name { get; set; } = "Domyślne";
  [MaxLength(2048)] public string Description { get; set; } = string.Empty;
}
