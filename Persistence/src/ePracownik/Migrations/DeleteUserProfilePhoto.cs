/*
 * Entity Framework Core migration for AppDbContext that removes the Original and ProfilePhoto
 * columns from the UserPhotos table, while Down adds them back as required string columns.
 */
using Persistence.Database;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20210120105133_DeleteUserProfilePhoto")]
    public partial class DeleteUserProfilePhoto : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Dropping a column discards its stored values, so rolling back with Down cannot bring
            // them back.
            migrationBuilder.DropColumn(
                name: "Original",
                table: "UserPhotos");

            migrationBuilder.DropColumn(
                name: "ProfilePhoto",
                table: "UserPhotos");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rows already in the table receive the supplied default, because a non-nullable
            // column needs a value for every existing row.
            migrationBuilder.AddColumn<string>(
                name: "Original",
                table: "UserPhotos",
                nullable: false,
                defaultValue: "");

            migrationBuilder.AddColumn<string>(
                name: "ProfilePhoto",
                table: "UserPhotos",
                nullable: false,
                defaultValue: "");
        }
    }
}
