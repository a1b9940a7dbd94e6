/*
 * Entity Framework Core migration that adds a NewsWatched table of per-user records and removes it
 * again on rollback. Up creates the table, then an index on UserId; Down drops the table.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20240906085324_NewsBellsMigration")]
    public partial class NewsBellsMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // All three columns are non-nullable, so every row must carry a user id and both
            // Update values.
            migrationBuilder.CreateTable(
                name: "NewsWatched",
                columns: table => new
                {
                    Update_NumberWatched = table.Column<int>(type: "int", nullable: false),
                    UserId = table.Column<string>(type: "nvarchar(450)", nullable: false),
                    Update_ID = table.Column<int>(type: "int", nullable: false)
                });

            // Non-unique index for looking up a user's rows; nvarchar(450) keeps UserId within SQL
            // Server's 900-byte index key limit.
            migrationBuilder.CreateIndex(
                name: "IX_NewsWatched_UserId",
                table: "NewsWatched",
                column: "UserId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also removes IX_NewsWatched_UserId and every stored row.
            migrationBuilder.DropTable(
                name: "NewsWatched");
        }
    }
}
