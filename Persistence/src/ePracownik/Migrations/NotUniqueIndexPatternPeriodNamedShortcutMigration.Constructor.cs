/*
 * Declares an Entity Framework Core migration tied to AppDbContext by its attributes, with the
 * migration id string identifying it.
 */
namespace ePracownik.Migrations
{
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(Persistence.Database.AppDbContext))]
    [Microsoft.EntityFrameworkCore.Migrations.Migration("20251218103717_NotUniqueIndexPatternPeriodNamedShortcutMigration")]
    public partial class NotUniqueIndexPatternPeriodNamedShortcutMigration : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <summary>
        /// Takes no arguments and does no work, so creating the migration has no side effects.
        /// </summary>
        public NotUniqueIndexPatternPeriodNamedShortcutMigration()
        {
        }
    }
}
