/*
 * Adds two non-nullable bit columns, one to MigrationHelper and one to Applications, and Down
 * drops the same two. Each column gets a default so that rows already in the table receive a value
 * when it is added.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20221108174739_ApplicationHrItemMigrateV2")]
    public partial class ApplicationHrItemMigrateV2 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing MigrationHelper rows are filled with true, because a non-nullable column
            // must have a value for rows already present.
            migrationBuilder.AddColumn<bool>(
                name: "MigrateApplicationHrItemsV2",
                table: "MigrationHelper",
                type: "bit",
                nullable: false,
                defaultValue: true);

            // Existing Applications rows start with false.
            migrationBuilder.AddColumn<bool>(
                name: "ApplicationHrItemRangeMode",
                table: "Applications",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping discards the stored flags, so running Up again restores the defaults and
            // not the earlier values.
            migrationBuilder.DropColumn(
                name: "MigrateApplicationHrItemsV2",
                table: "MigrationHelper");

            migrationBuilder.DropColumn(
                name: "ApplicationHrItemRangeMode",
                table: "Applications");
        }
    }
}
