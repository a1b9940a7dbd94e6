/*
 * Declares a partial Entity Framework Core migration class with an empty parameterless
 * constructor.
 */
namespace ePracownik.Migrations
{
    public partial class UserApplicationOvertimeBalanceWorkNormHelperMigration : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <summary>
        /// Does nothing beyond running the base Migration constructor.
        /// </summary>
        public UserApplicationOvertimeBalanceWorkNormHelperMigration()
        {
        }
    }
}
