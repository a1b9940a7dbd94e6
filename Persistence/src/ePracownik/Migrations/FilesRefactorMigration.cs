/*
 * Replaces the unique index on FileManagers (Name, CompanyId, UserId) with one that also includes
 * ParentId, and adds a non-unique index on CreatedDate; Down drops both and restores the
 * three-column unique index.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations;

/// <inheritdoc />
[DbContext(typeof(AppDbContext))]
[Migration("20240403080713_FilesRefactorMigration")]
public partial class FilesRefactorMigration : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        migrationBuilder.DropIndex(
            name: "IX_FileManagers_Name_CompanyId_UserId",
            table: "FileManagers");

        migrationBuilder.CreateIndex(
            name: "IX_FileManagers_CreatedDate",
            table: "FileManagers",
            column: "CreatedDate");

        // With ParentId in the key, rows may share Name, CompanyId and UserId as long as their
        // ParentId differs.
        migrationBuilder.CreateIndex(
            name: "IX_FileManagers_Name_CompanyId_UserId_ParentId",
            table: "FileManagers",
            columns: new[] { "Name", "CompanyId", "UserId", "ParentId" },
            unique: true);
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        migrationBuilder.DropIndex(
            name: "IX_FileManagers_CreatedDate",
            table: "FileManagers");

        migrationBuilder.DropIndex(
            name: "IX_FileManagers_Name_CompanyId_UserId_ParentId",
            table: "FileManagers");

        // Recreating this narrower unique index fails if rows already differ only by ParentId,
        // such as two rows with the same Name under different parents.
        migrationBuilder.CreateIndex(
            name: "IX_FileManagers_Name_CompanyId_UserId",
            table: "FileManagers",
            columns: new[] { "Name", "CompanyId", "UserId" },
            unique: true);
    }
}
