/*
 * Schema migration that links work-time configurations to an application record and adds an on/off
 * flag beside it. Up adds a nullable integer reference column and a boolean column to
 * WorkTimeConfigurations, indexes the reference, then makes it a foreign key to Applications.Id.
 * Down undoes these steps in reverse order.
 */
#nullable disable

namespace ePracownik.Migrations
{
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Persistence.Database;

    [DbContext(typeof(AppDbContext))]
    [Migration("20210622114033_PrivateExitApplication")]
    public partial class PrivateExitApplication : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing rows stay valid without a value; null means no linked
            // application.
            migrationBuilder.AddColumn<int>(
                name: "PrivateExitApplicationId",
                table: "WorkTimeConfigurations",
                type: "int",
                nullable: true);

            // Non-nullable, so the default of false is what fills every existing row when the
            // column is added.
            migrationBuilder.AddColumn<bool>(
                name: "PrivateExitApplicationSwitch",
                table: "WorkTimeConfigurations",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.CreateIndex(
                name: "IX_WorkTimeConfigurations_PrivateExitApplicationId",
                table: "WorkTimeConfigurations",
                column: "PrivateExitApplicationId");

            // Restrict makes deleting an Applications row that a configuration still references
            // fail, rather than cascading or clearing the reference.
            migrationBuilder.AddForeignKey(
                name: "FK_WorkTimeConfigurations_Applications_PrivateExitApplicationId",
                table: "WorkTimeConfigurations",
                column: "PrivateExitApplicationId",
                principalTable: "Applications",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The foreign key depends on the column, so it is dropped before the index and columns
            // are removed.
            migrationBuilder.DropForeignKey(
                name: "FK_WorkTimeConfigurations_Applications_PrivateExitApplicationId",
                table: "WorkTimeConfigurations");

            migrationBuilder.DropIndex(
                name: "IX_WorkTimeConfigurations_PrivateExitApplicationId",
                table: "WorkTimeConfigurations");

            migrationBuilder.DropColumn(
                name: "PrivateExitApplicationId",
                table: "WorkTimeConfigurations");

            migrationBuilder.DropColumn(
                name: "PrivateExitApplicationSwitch",
                table: "WorkTimeConfigurations");
        }
    }
}
