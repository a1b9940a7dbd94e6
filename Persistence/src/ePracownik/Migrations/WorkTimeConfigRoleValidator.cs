/*
 * An EF Core migration that renames the two tables linking work-time configurations to roles and
 * groups into "overtime application" tables, then adds a new pair of empty link tables for
 * "validator application" roles and groups. Up drops the old foreign and primary keys, renames the
 * tables and their indexes, creates the new tables with their indexes, and finally re-adds the
 * keys under names that match the new table names. Down mirrors this order exactly, so running Up
 * then Down returns the schema to its earlier shape.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations {
    [DbContext(typeof(AppDbContext))]
    [Migration("20240517120152_WorkTimeConfigRoleValidator")]
    public partial class WorkTimeConfigRoleValidator : Migration {
        /// <summary>
        /// Existing rows survive because the tables are renamed, not recreated. Only the constraint
        /// and index names change, so they end with the new table name the same way the originals
        /// ended with the old one.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder) {
            // The foreign keys point from these tables to WorkTimeConfigurations. They are dropped
            // here only so they can be re-added under new names once both renames are done.
            migrationBuilder.DropForeignKey(
                name: "FK_WorkTimeValidatorGroups_WorkTimeConfigurations_WorkTimeConfigurationId",
                table: "WorkTimeValidatorGroups");

            migrationBuilder.DropForeignKey(
                name: "FK_WorkTimeValidatorRoles_WorkTimeConfigurations_WorkTimeConfigurationId",
                table: "WorkTimeValidatorRoles");

            // Dropping a primary key removes the constraint only. The Id column and its values
            // stay, and the same column is keyed again after the rename.
            migrationBuilder.DropPrimaryKey(
                name: "PK_WorkTimeValidatorRoles",
                table: "WorkTimeValidatorRoles");

            migrationBuilder.DropPrimaryKey(
                name: "PK_WorkTimeValidatorGroups",
                table: "WorkTimeValidatorGroups");

            // RenameTable carries over columns, rows and indexes, but the index names still hold
            // the old table name, which is why RenameIndex calls follow.
            migrationBuilder.RenameTable(
                name: "WorkTimeValidatorRoles",
                newName: "WorkTimeConfigurationOvertimeApplicationRoles");

            migrationBuilder.RenameTable(
                name: "WorkTimeValidatorGroups",
                newName: "WorkTimeConfigurationOvertimeApplicationGroups");

            // The table argument already uses the new name, because the RenameTable above has run
            // by this point.
            migrationBuilder.RenameIndex(
                name: "IX_WorkTimeValidatorRoles_WorkTimeConfigurationId",
                table: "WorkTimeConfigurationOvertimeApplicationRoles",
                newName: "IX_WorkTimeConfigurationOvertimeApplicationRoles_WorkTimeConfigurationId");

            migrationBuilder.RenameIndex(
                name: "IX_WorkTimeValidatorGroups_WorkTimeConfigurationId",
                table: "WorkTimeConfigurationOvertimeApplicationGroups",
                newName: "IX_WorkTimeConfigurationOvertimeApplicationGroups_WorkTimeConfigurationId");

            // The key goes back on the unchanged Id column, so existing Id values remain unique
            // and keyed.
            migrationBuilder.AddPrimaryKey(
                name: "PK_WorkTimeConfigurationOvertimeApplicationRoles",
                table: "WorkTimeConfigurationOvertimeApplicationRoles",
                column: "Id");

            migrationBuilder.AddPrimaryKey(
                name: "PK_WorkTimeConfigurationOvertimeApplicationGroups",
                table: "WorkTimeConfigurationOvertimeApplicationGroups",
                column: "Id");

            // The new table starts empty. Id is an SQL Server identity starting at 1 with step 1,
            // so the first insert gets 1, the next 2. WorkTimeConfigurationId is nullable, so a
            // row may exist with no configuration. GroupId has no foreign key in this migration.
            migrationBuilder.CreateTable(
                name: "WorkTimeConfigurationValidatorApplicationGroups",
                columns: table => new {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    GroupId = table.Column<int>(type: "int", nullable: false),
                    WorkTimeConfigurationId = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table => {
                    table.PrimaryKey("PK_WorkTimeConfigurationValidatorApplicationGroups", x => x.Id);
                    // NoAction means deleting a configuration that still has rows here is refused
                    // by the database instead of cascading the delete.
                    table.ForeignKey(
                        name: "FK_WorkTimeConfigurationValidatorApplicationGroups_WorkTimeConfigurations_WorkTimeConfigurationId",
                        column: x => x.WorkTimeConfigurationId,
                        principalTable: "WorkTimeConfigurations",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.NoAction);
                });

            // Same shape as the groups table above, with RoleId in place of GroupId and the same
            // nullable, NoAction link to WorkTimeConfigurations.
            migrationBuilder.CreateTable(
                name: "WorkTimeConfigurationValidatorApplicationRoles",
                columns: table => new {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    RoleId = table.Column<int>(type: "int", nullable: false),
                    WorkTimeConfigurationId = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table => {
                    table.PrimaryKey("PK_WorkTimeConfigurationValidatorApplicationRoles", x => x.Id);
                    table.ForeignKey(
                        name: "FK_WorkTimeConfigurationValidatorApplicationRoles_WorkTimeConfigurations_WorkTimeConfigurationId",
                        column: x => x.WorkTimeConfigurationId,
                        principalTable: "WorkTimeConfigurations",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.NoAction);
                });

            // Indexes the foreign key column so rows for one configuration can be found without
            // scanning the table.
            migrationBuilder.CreateIndex(
                name: "IX_WorkTimeConfigurationValidatorApplicationGroups_WorkTimeConfigurationId",
                table: "WorkTimeConfigurationValidatorApplicationGroups",
                column: "WorkTimeConfigurationId");

            migrationBuilder.CreateIndex(
                name: "IX_WorkTimeConfigurationValidatorApplicationRoles_WorkTimeConfigurationId",
                table: "WorkTimeConfigurationValidatorApplicationRoles",
                column: "WorkTimeConfigurationId");

            // The foreign keys come back last, once both renamed tables have their new keys. They
            // keep the same column, principal and NoAction rule as before, with only the name
            // changed.
            migrationBuilder.AddForeignKey(
                name: "FK_WorkTimeConfigurationOvertimeApplicationGroups_WorkTimeConfigurations_WorkTimeConfigurationId",
                table: "WorkTimeConfigurationOvertimeApplicationGroups",
                column: "WorkTimeConfigurationId",
                principalTable: "WorkTimeConfigurations",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_WorkTimeConfigurationOvertimeApplicationRoles_WorkTimeConfigurations_WorkTimeConfigurationId",
                table: "WorkTimeConfigurationOvertimeApplicationRoles",
                column: "WorkTimeConfigurationId",
                principalTable: "WorkTimeConfigurations",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);
        }

        /// <summary>
        /// Runs Up's steps in reverse. Because the new validator tables are dropped outright, any
        /// rows written to them since Up are lost, while the renamed tables keep their data.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder) {
            // These names are the ones Up added, so this only succeeds on a schema that Up left in
            // place.
            migrationBuilder.DropForeignKey(
                name: "FK_WorkTimeConfigurationOvertimeApplicationGroups_WorkTimeConfigurations_WorkTimeConfigurationId",
                table: "WorkTimeConfigurationOvertimeApplicationGroups");

            migrationBuilder.DropForeignKey(
                name: "FK_WorkTimeConfigurationOvertimeApplicationRoles_WorkTimeConfigurations_WorkTimeConfigurationId",
                table: "WorkTimeConfigurationOvertimeApplicationRoles");

            // Dropping a table also removes its own foreign key and index, so neither needs a
            // separate drop call.
            migrationBuilder.DropTable(
                name: "WorkTimeConfigurationValidatorApplicationGroups");

            migrationBuilder.DropTable(
                name: "WorkTimeConfigurationValidatorApplicationRoles");

            // Primary keys are dropped before the rename so they can be restored under their
            // original names.
            migrationBuilder.DropPrimaryKey(
                name: "PK_WorkTimeConfigurationOvertimeApplicationRoles",
                table: "WorkTimeConfigurationOvertimeApplicationRoles");

            migrationBuilder.DropPrimaryKey(
                name: "PK_WorkTimeConfigurationOvertimeApplicationGroups",
                table: "WorkTimeConfigurationOvertimeApplicationGroups");

            // After this rename, the index calls below must use the old table name.
            migrationBuilder.RenameTable(
                name: "WorkTimeConfigurationOvertimeApplicationRoles",
                newName: "WorkTimeValidatorRoles");

            migrationBuilder.RenameTable(
                name: "WorkTimeConfigurationOvertimeApplicationGroups",
                newName: "WorkTimeValidatorGroups");

            migrationBuilder.RenameIndex(
                name: "IX_WorkTimeConfigurationOvertimeApplicationRoles_WorkTimeConfigurationId",
                table: "WorkTimeValidatorRoles",
                newName: "IX_WorkTimeValidatorRoles_WorkTimeConfigurationId");

            migrationBuilder.RenameIndex(
                name: "IX_WorkTimeConfigurationOvertimeApplicationGroups_WorkTimeConfigurationId",
                table: "WorkTimeValidatorGroups",
                newName: "IX_WorkTimeValidatorGroups_WorkTimeConfigurationId");

            // Restores the keys on the same Id column under the original names that Up removed.
            migrationBuilder.AddPrimaryKey(
                name: "PK_WorkTimeValidatorRoles",
                table: "WorkTimeValidatorRoles",
                column: "Id");

            migrationBuilder.AddPrimaryKey(
                name: "PK_WorkTimeValidatorGroups",
                table: "WorkTimeValidatorGroups",
                column: "Id");

            // Re-adds the original foreign keys with the same NoAction rule, leaving constraint
            // names exactly as they were before Up ran.
            migrationBuilder.AddForeignKey(
                name: "FK_WorkTimeValidatorGroups_WorkTimeConfigurations_WorkTimeConfigurationId",
                table: "WorkTimeValidatorGroups",
                column: "WorkTimeConfigurationId",
                principalTable: "WorkTimeConfigurations",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_WorkTimeValidatorRoles_WorkTimeConfigurations_WorkTimeConfigurationId",
                table: "WorkTimeValidatorRoles",
                column: "WorkTimeConfigurationId",
                principalTable: "WorkTimeConfigurations",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);
        }
    }
}
