/*
 * Supplies an empty public parameterless constructor for this partial Entity Framework Core
 * migration.
 */
#nullable disable
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    public partial class PresentHoursAndMinutesMigration : Migration
    {
        /// <summary>
        /// Entity Framework Core instantiates migrations through a public parameterless
        /// constructor.
        /// </summary>
        public PresentHoursAndMinutesMigration()
        {
        }
    }
}
