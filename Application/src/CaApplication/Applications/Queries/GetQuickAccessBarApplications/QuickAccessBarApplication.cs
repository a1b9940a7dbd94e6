/*
 * Holds one quick access bar entry: application id, translated label, icon name and color.
 */
using MediatR;

namespace Application.CaApplication.Applications.Queries.GetQuickAccessBarApplications
{
    public class QuickAccessBarApplication
    {
        public int Id { get; set; }
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Color { get; set; }
    }
}
