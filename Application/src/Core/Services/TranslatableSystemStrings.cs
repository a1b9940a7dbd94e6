/*
 * Returns a fixed set of Polish holiday names as a new list with duplicates removed.
 */
using System.Collections.Generic;
using System.Linq;

namespace Application.Core.Services
{
    public static class TranslatableSystemStrings
    {
        /// <summary>
        /// Because this is an expression-bodied property, every read builds a new list, so changes
        /// a caller makes to a returned list never reach later calls.
        /// </summary>
        private static List<string> Holidays => new()
        {
            "Nowy Rok", "Święto Trzech Króli", "Święto Pracy",
            "Święto Konstytucji 3 Maja", "Wniebowzięcie Najświętszej Maryi Panny",
            "Wszystkich Świętych", "Święto Niepodległości", "Wigilia", "Boże Narodzenie",
            "Drugi dzień świąt Bożego Narodzenia", "Niedziela Wielkanocna", "Poniedziałek Wielkanocny",
            "Zesłanie Ducha Świętego", "Boże Ciało"
        };

        public static List<string> GetAllSystemStrings()
        {
            var result = new List<string>();

            result.AddRange(Holidays);

            // Distinct keeps each name's first position, so the fourteen unique names come back in
            // their declared order.
            return result.Distinct().ToList();
        }
    }
}
