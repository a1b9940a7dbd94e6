/*
 * Holds a single string value for a pattern-day dictionary entry; the update form inherits it and
 * adds an Id.
 */
namespace Application.Controllers.Resources
{
    public class CreatePatternDayDictionary
    {
        public string Value { get; set; }

        public CreatePatternDayDictionary() { }

        public CreatePatternDayDictionary(string value)
        {
            Value = value;
        }
    }

    public class UpdatePatternDayDictionary : CreatePatternDayDictionary
    {
        public int Id { get; set; }
    }
}
