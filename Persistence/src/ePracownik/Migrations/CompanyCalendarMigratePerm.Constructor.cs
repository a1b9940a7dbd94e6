/*
 * Declares an empty parameterless constructor for a partial Entity Framework Core migration class.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations
{
    public partial class CompanyCalendarMigratePerm : Migration
    {
        /// <summary>
        /// The body adds nothing beyond the implicit base Migration constructor call.
        /// </summary>
        public CompanyCalendarMigratePerm()
        {
 
        }
    }
}
