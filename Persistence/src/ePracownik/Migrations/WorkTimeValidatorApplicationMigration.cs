/*
 * Entity Framework Core migration for the AppDbContext model that adds to WorkTimeConfigurations
 * an optional link to a row in Applications plus two required on/off flags. Up adds the three
 * columns, then indexes the link column and puts a foreign key on it. Down removes those objects
 * in reverse order, so that nothing still depends on a column when it is dropped.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20230426185711_WorkTimeValidatorApplicationMigration")]
    public partial class WorkTimeValidatorApplicationMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing rows get NULL, meaning no linked application, and still
            // satisfy the foreign key added below.
            migrationBuilder.AddColumn<int>(
                name: "WorkTimeValidatorApplicationId",
                table: "WorkTimeConfigurations",
                type: "int",
                nullable: true);

            // A non-nullable bit column needs a default so existing rows can be filled, here with
            // false.
            migrationBuilder.AddColumn<bool>(
                name: "WorkTimeValidatorApplicationSwitch",
                table: "WorkTimeConfigurations",
                type: "bit",
                nullable: false,
                defaultValue: false);

            // Same pattern as the previous flag: existing rows start as false.
            migrationBuilder.AddColumn<bool>(
                name: "WorkTimeValidatorGenerateImmediatelySwitch",
                table: "WorkTimeConfigurations",
                type: "bit",
                nullable: false,
                defaultValue: false);

            // Indexes the link column that the foreign key below is defined on.
            migrationBuilder.CreateIndex(
                name: "IX_WorkTimeConfigurations_WorkTimeValidatorApplicationId",
                table: "WorkTimeConfigurations",
                column: "WorkTimeValidatorApplicationId");

            // Added last, after the column exists; only non-NULL values must match an Applications
            // Id.
            migrationBuilder.AddForeignKey(
                name: "FK_WorkTimeConfigurations_Applications_WorkTimeValidatorApplicationId",
                table: "WorkTimeConfigurations",
                column: "WorkTimeValidatorApplicationId",
                principalTable: "Applications",
                principalColumn: "Id");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The constraint goes first because it depends on the column dropped below.
            migrationBuilder.DropForeignKey(
                name: "FK_WorkTimeConfigurations_Applications_WorkTimeValidatorApplicationId",
                table: "WorkTimeConfigurations");

            migrationBuilder.DropIndex(
                name: "IX_WorkTimeConfigurations_WorkTimeValidatorApplicationId",
                table: "WorkTimeConfigurations");

            // Dropped only after the foreign key and index that reference it are gone.
            migrationBuilder.DropColumn(
                name: "WorkTimeValidatorApplicationId",
                table: "WorkTimeConfigurations");

            // Stored flag values are lost; running Up again restores the columns as false.
            migrationBuilder.DropColumn(
                name: "WorkTimeValidatorApplicationSwitch",
                table: "WorkTimeConfigurations");

            migrationBuilder.DropColumn(
                name: "WorkTimeValidatorGenerateImmediatelySwitch",
                table: "WorkTimeConfigurations");
        }
    }
}
