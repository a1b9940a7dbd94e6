/*
 * Entity Framework Core migration that sets LastSynchronizationHrComponentDate to NULL in every
 * Companies row, with no WHERE clause.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations
{
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(Persistence.Database.AppDbContext))]
    [Microsoft.EntityFrameworkCore.Migrations.Migration("20220311165017_UpdateHrComponentsLastSyncDate")]
    public partial class UpdateHrComponentsLastSyncDate : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.Sql(@"
                UPDATE [dbo].[Companies]
                SET LastSynchronizationHrComponentDate = NULL
            ");
        }

        /// <summary>
        /// Down is empty, so reverting this migration leaves the dates null; the earlier values are
        /// not kept anywhere to restore.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
