/*
 * Holds a single company flag for server date-time checks on applications.
 */
namespace Application.Controllers.Resources
{
    public class CompanyCardApplication
    {
        public bool CheckServerDateTimeForApplications { get; set; }
    }
}
