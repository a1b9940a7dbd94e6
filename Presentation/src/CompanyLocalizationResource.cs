/*
 * Shapes a company location for the API as coordinates, accuracy, name and description. The update
 * shape adds an Id naming the record to change.
 */
using AutoMapper;

namespace Presentation.Controllers
{
    public class CompanyLocalizationResource
    {
        public double Latitude { get; set; }

        public double Longitude { get; set; }
        
        public int Accuracy { get; set; }
        
        public string Name { get; set; }
        
        public string Description { get; set; }
    }

    public class CompanyLocalizationUpdateResource : CompanyLocalizationResource
    {
        public int Id { get; set; }
    }
}
