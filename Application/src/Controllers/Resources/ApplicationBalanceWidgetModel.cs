/*
 * Holds values for one balance widget; the amounts are strings, so any formatting is done before
 * they are set.
 */
namespace Application.Controllers.Resources
{
    public class ApplicationBalanceWidgetModel
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public string MaxBalanceValue { get; set; }
        public int Year { get; set; }

        public string Color { get; set; }

        public int EventId { get; set; }

        public string ValueNextYear { get; set; }

        public bool CanCreate { get; set; }
    }
}
