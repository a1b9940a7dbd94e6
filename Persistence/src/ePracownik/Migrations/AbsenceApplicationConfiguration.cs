/*
 * Reworks the WorkTimeConfigurations table so it can hold settings that link it to an absence
 * application. Up renames an existing switch column, adds three columns, then indexes the new link
 * and constrains it to Applications. Down undoes these steps in reverse order, so each object is
 * removed before anything it depends on.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations;

/// <summary>
/// AppDbContext is the context this migration applies to, and the Migration id fixes its place in
/// the applied sequence.
/// </summary>
[DbContext(typeof(AppDbContext))]
[Migration("20220216124348_AbsenceApplicationConfiguration")]
public class AbsenceApplicationConfiguration : Migration
{
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Renaming rather than dropping and re-adding keeps each row's existing switch value.
        migrationBuilder.RenameColumn(
            "ChangeLocationApplicationSwitch",
            "WorkTimeConfigurations",
            "AbsenceApplicationSwitch");

        // The default of false fills existing rows, which a non-nullable column added to a
        // populated table needs.
        migrationBuilder.AddColumn<bool>(
            "AbsenceApplicationGenerateImmediatelySwitch",
            "WorkTimeConfigurations",
            "bit",
            nullable: false,
            defaultValue: false);

        // Nullable, so existing rows stay valid with no linked application.
        migrationBuilder.AddColumn<int>(
            "AbsenceApplicationId",
            "WorkTimeConfigurations",
            "int",
            nullable: true);

        migrationBuilder.AddColumn<int>(
            "AbsenceApplicationTolerance",
            "WorkTimeConfigurations",
            "int",
            nullable: false,
            defaultValue: 0);

        migrationBuilder.CreateIndex(
            "IX_WorkTimeConfigurations_AbsenceApplicationId",
            "WorkTimeConfigurations",
            "AbsenceApplicationId");

        // Restrict refuses deleting an Application that a configuration still references.
        migrationBuilder.AddForeignKey(
            "FK_WorkTimeConfigurations_Applications_AbsenceApplicationId",
            "WorkTimeConfigurations",
            "AbsenceApplicationId",
            "Applications",
            principalColumn: "Id",
            onDelete: ReferentialAction.Restrict);
    }

    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // The key goes first, since the index and column it relies on are dropped next.
        migrationBuilder.DropForeignKey(
            "FK_WorkTimeConfigurations_Applications_AbsenceApplicationId",
            "WorkTimeConfigurations");

        migrationBuilder.DropIndex(
            "IX_WorkTimeConfigurations_AbsenceApplicationId",
            "WorkTimeConfigurations");

        // The data in the three added columns is lost on downgrade.
        migrationBuilder.DropColumn(
            "AbsenceApplicationGenerateImmediatelySwitch",
            "WorkTimeConfigurations");

        migrationBuilder.DropColumn(
            "AbsenceApplicationId",
            "WorkTimeConfigurations");

        migrationBuilder.DropColumn(
            "AbsenceApplicationTolerance",
            "WorkTimeConfigurations");

        migrationBuilder.RenameColumn(
            "AbsenceApplicationSwitch",
            "WorkTimeConfigurations",
            "ChangeLocationApplicationSwitch");
    }
}
