/*
 * Declares an Entity Framework Core migration for AppDbContext; the Migration attribute's id sets
 * its order among migrations.
 */
using Persistence.Database;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20220125092431_WorkTimeScheduleDefaultElement")]
    public partial class WorkTimeScheduleDefaultElement : Migration
    {
        /// <summary>
        /// Empty parameterless constructor, through which EF Core can instantiate the migration.
        /// </summary>
        public WorkTimeScheduleDefaultElement()
        {
        }
    }
}
