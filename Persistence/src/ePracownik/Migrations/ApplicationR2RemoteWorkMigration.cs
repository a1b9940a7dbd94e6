/*
 * EF Core migration that adds two nullable int columns, R2InstanceType on UserApplications and
 * R2EventSubType on Applications, and Down drops the same two so a rollback restores the previous
 * schema.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250911123107_ApplicationR2RemoteWorkMigration")]
    public partial class ApplicationR2RemoteWorkMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing UserApplications rows receive NULL and no default value is
            // needed.
            migrationBuilder.AddColumn<int>(
                name: "R2InstanceType",
                table: "UserApplications",
                type: "int",
                nullable: true);

            // This column goes on Applications, a different table from the one above.
            migrationBuilder.AddColumn<int>(
                name: "R2EventSubType",
                table: "Applications",
                type: "int",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping a column discards any values already stored in it, so a rollback loses that
            // data.
            migrationBuilder.DropColumn(
                name: "R2InstanceType",
                table: "UserApplications");

            migrationBuilder.DropColumn(
                name: "R2EventSubType",
                table: "Applications");
        }
    }
}
