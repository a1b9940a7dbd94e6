/*
 * Entity Framework Core migration that deletes the login and logout entries from the Logs table
 * with raw SQL when applied.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20201007155122_DeleteLoginLogs")]
    public partial class DeleteLoginLogs : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {

            // Uses exact equality on StackTrace, so only rows holding one of these two values are
            // removed.
            migrationBuilder.Sql(@"
delete
FROM [dbo].[Logs]
where StackTrace = 'Login_to_the_system' OR StackTrace = 'logout'
");
        }

        /// <summary>
        /// Empty, so rolling this migration back does not restore the deleted rows.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
