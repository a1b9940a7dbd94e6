/*
 * Pairs a city name with a CommutingType value under an id.
 */
using Domain.Enums;

namespace Domain
{
    public class CommutingExpense
    {
        public int Id { get; set; }
        public string City { get; set; }
        public CommutingType CommutingType { get; set; }
    }
}
