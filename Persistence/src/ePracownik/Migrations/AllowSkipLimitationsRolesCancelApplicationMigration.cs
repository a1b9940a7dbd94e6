/*
 * Entity Framework Core migration that adds a required boolean column, AllowWithoutLimitations, to
 * the CancelApplicationRoles table, and removes it again when rolled back.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20231117084211_AllowSkipLimitationsRolesCancelApplicationMigration")]
    public partial class AllowSkipLimitationsRolesCancelApplicationMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so the default of false is what lets existing rows
            // receive a value when it is added.
            migrationBuilder.AddColumn<bool>(
                name: "AllowWithoutLimitations",
                table: "CancelApplicationRoles",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards any values stored in it, so rolling back cannot restore
            // them later.
            migrationBuilder.DropColumn(
                name: "AllowWithoutLimitations",
                table: "CancelApplicationRoles");
        }
    }
}
