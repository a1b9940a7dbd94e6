/*
 * Carries the colors, shortcut and full name of one table legend entry.
 */
namespace Application.Controllers.Resources
{
    public class TableLegend
    {
        public string BackgroundColor { get; set; }
        public string Color { get; set; }
        public string Shortcut { get; set; }
        public string Fullname { get; set; }
    }
}
