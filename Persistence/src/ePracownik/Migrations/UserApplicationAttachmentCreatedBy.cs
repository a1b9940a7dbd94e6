/*
 * Changes the UserApplicationAttachments table schema: Up renames CreatedDate to Created and adds
 * nullable CreatedBy, LastModified and LastModifiedBy columns. Down drops those three columns and
 * renames Created back, undoing Up in reverse order.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20221128211354_UserApplicationAttachmentCreatedBy")]
    public partial class UserApplicationAttachmentCreatedBy : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Renaming rather than dropping and re-adding keeps the existing timestamp values.
            migrationBuilder.RenameColumn(
                name: "CreatedDate",
                table: "UserApplicationAttachments",
                newName: "Created");

            // Nullable, so rows already in the table need no default when the column is added.
            migrationBuilder.AddColumn<string>(
                name: "CreatedBy",
                table: "UserApplicationAttachments",
                type: "nvarchar(max)",
                nullable: true);

            // Existing attachments get null here until a modification time is written.
            migrationBuilder.AddColumn<DateTime>(
                name: "LastModified",
                table: "UserApplicationAttachments",
                type: "datetime2",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "LastModifiedBy",
                table: "UserApplicationAttachments",
                type: "nvarchar(max)",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping these columns discards any values stored in them since Up ran.
            migrationBuilder.DropColumn(
                name: "CreatedBy",
                table: "UserApplicationAttachments");

            migrationBuilder.DropColumn(
                name: "LastModified",
                table: "UserApplicationAttachments");

            migrationBuilder.DropColumn(
                name: "LastModifiedBy",
                table: "UserApplicationAttachments");

            // Restores the column name Up changed, returning the table to its shape before Up.
            migrationBuilder.RenameColumn(
                name: "Created",
                table: "UserApplicationAttachments",
                newName: "CreatedDate");
        }
    }
}
