/*
 * An Entity Framework Core migration that adds a required AllowCopyAttachment flag to the
 * ApplicationHrItems table in Up and removes it again in Down, so the two steps undo each other.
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
    [Migration("20260219141858_AllowCopyAttachmentHrItemMigration")]
    public partial class AllowCopyAttachmentHrItemMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so existing rows need a value; defaultValue false fills
            // them with false.
            migrationBuilder.AddColumn<bool>(
                name: "AllowCopyAttachment",
                table: "ApplicationHrItems",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards its stored flags; running Up again resets every row to
            // false.
            migrationBuilder.DropColumn(
                name: "AllowCopyAttachment",
                table: "ApplicationHrItems");
        }
    }
}
