/*
 * Schema migration for AppDbContext: Up turns the FileManagers.FileId index from unique to
 * non-unique and adds a nullable Hash text column to Files, while Down restores the earlier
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
    [Migration("20240221122542_FileHashMigration")]
    public partial class FileHashMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Uniqueness is changed by dropping the index and creating it again under the same
            // name.
            migrationBuilder.DropIndex(
                name: "IX_FileManagers_FileId",
                table: "FileManagers");

            // Because the column is nullable, existing Files rows get NULL and no default value is
            // needed.
            migrationBuilder.AddColumn<string>(
                name: "Hash",
                table: "Files",
                type: "nvarchar(max)",
                nullable: true);

            // Without unique, several FileManagers rows may point to the same FileId.
            migrationBuilder.CreateIndex(
                name: "IX_FileManagers_FileId",
                table: "FileManagers",
                column: "FileId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropIndex(
                name: "IX_FileManagers_FileId",
                table: "FileManagers");

            // Dropping the column discards any hashes stored after Up ran.
            migrationBuilder.DropColumn(
                name: "Hash",
                table: "Files");

            // The IS NOT NULL filter lets many rows have a NULL FileId, but creating the index
            // fails if duplicate non-null FileIds were stored after Up.
            migrationBuilder.CreateIndex(
                name: "IX_FileManagers_FileId",
                table: "FileManagers",
                column: "FileId",
                unique: true,
                filter: "[FileId] IS NOT NULL");
        }
    }
}
