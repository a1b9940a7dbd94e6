/*
 * Registers this Entity Framework Core migration for AppDbContext under its timestamped migration
 * id.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20210223180813_HideOneDayTempPatterns")]
    public partial class HideOneDayTempPatterns : Migration
    {
        /// <summary>
        /// Entity Framework Core needs a parameterless constructor to create the migration.
        /// </summary>
        public HideOneDayTempPatterns() { }
    }
}
