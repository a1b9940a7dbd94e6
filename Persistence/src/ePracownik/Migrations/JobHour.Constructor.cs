/*
 * Declares part of an EF Core migration for AppDbContext, identified by its timestamped migration
 * ID.
 */
namespace ePracownik.Migrations
{
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContextAttribute(typeof(Persistence.Database.AppDbContext))]
    [Microsoft.EntityFrameworkCore.Migrations.MigrationAttribute("20201130111521_JobHour")]
    public partial class JobHour : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <summary>
        /// Parameterless constructor with no setup, so EF Core can instantiate the migration.
        /// </summary>
        public JobHour()
        {
        }
    }
}
