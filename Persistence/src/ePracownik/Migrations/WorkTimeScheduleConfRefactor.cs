/*
 * Reshapes the schema for work-time schedule restriction patterns. The two pattern columns that
 * pointed at HrComponents are removed, along with their keys, their indexes and two link tables.
 * Name becomes required, and a required FindKeys column is added. Three new tables form a chain
 * below each pattern: projects under patterns, work types under projects, and attributes under
 * work types, with each row also tied to an HrComponentDictionaryValue. The order matters:
 * constraints and indexes go before the columns they depend on, parent tables are created before
 * the children that reference them, and indexes come last.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20210617135658_WorkTimeScheduleConfRefactor")]
    public partial class WorkTimeScheduleConfRefactor : Migration
    {
        /// <summary>
        /// Runs the steps top to bottom. Each step relies on the ones above it having already run.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The foreign key has to go first because SQL Server will not drop a column while a
            // constraint still references it.
            migrationBuilder.DropForeignKey(
                name: "FK_WorkTimeScheduleConfigurationElementRestrictionPatterns_HrComponents_DestinationModelId",
                table: "WorkTimeScheduleConfigurationElementRestrictionPatterns");

            migrationBuilder.DropForeignKey(
                name: "FK_WorkTimeScheduleConfigurationElementRestrictionPatterns_HrComponents_MemberModelId",
                table: "WorkTimeScheduleConfigurationElementRestrictionPatterns");

            // Dropping the table also deletes every row it holds, and none of them is copied
            // anywhere first.
            migrationBuilder.DropTable(
                name: "WorkTimeScheduleConfigurationElementRestrictionPatternDestinations");

            migrationBuilder.DropTable(
                name: "WorkTimeScheduleConfigurationElementRestrictionPatternMembers");

            // Like the constraint above, the index must be removed before its column can be
            // dropped.
            migrationBuilder.DropIndex(
                name: "IX_WorkTimeScheduleConfigurationElementRestrictionPatterns_DestinationModelId",
                table: "WorkTimeScheduleConfigurationElementRestrictionPatterns");

            migrationBuilder.DropIndex(
                name: "IX_WorkTimeScheduleConfigurationElementRestrictionPatterns_MemberModelId",
                table: "WorkTimeScheduleConfigurationElementRestrictionPatterns");

            // The pattern's link to HrComponents is deleted along with this column's values.
            migrationBuilder.DropColumn(
                name: "DestinationModelId",
                table: "WorkTimeScheduleConfigurationElementRestrictionPatterns");

            migrationBuilder.DropColumn(
                name: "MemberModelId",
                table: "WorkTimeScheduleConfigurationElementRestrictionPatterns");

            // Going from nullable to non-nullable with a default of empty string gives any
            // existing null Name a value, so the change does not fail on rows already in the
            // table.
            migrationBuilder.AlterColumn<string>(
                name: "Name",
                table: "WorkTimeScheduleConfigurationElementRestrictionPatterns",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldNullable: true);

            // A non-nullable column added to a table that may already have rows needs a default.
            // Without it the ALTER fails, so existing patterns start with an empty FindKeys.
            migrationBuilder.AddColumn<string>(
                name: "FindKeys",
                table: "WorkTimeScheduleConfigurationElementRestrictionPatterns",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "");

            // Projects come first among the new tables because both later tables point down this
            // chain to it. Id is an identity starting at 1 and rising by 1. PatternId is nullable,
            // so a project may exist without a pattern.
            migrationBuilder.CreateTable(
                name: "WorkTimeScheduleConfigurationElementRestrictionProjects",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    DictionaryValueId = table.Column<int>(type: "int", nullable: false),
                    PatternId = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_WorkTimeScheduleConfigurationElementRestrictionProjects", x => x.Id);
                    // Restrict blocks deleting a dictionary value while any project still refers
                    // to it.
                    table.ForeignKey(
                        name: "FK_WorkTimeScheduleConfigurationElementRestrictionProjects_HrComponentDictionaryValue_DictionaryValueId",
                        column: x => x.DictionaryValueId,
                        principalTable: "HrComponentDictionaryValue",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // Cascade means deleting a pattern also deletes its projects.
                    table.ForeignKey(
                        name: "FK_WorkTimeScheduleConfigurationElementRestrictionProjects_WorkTimeScheduleConfigurationElementRestrictionPatterns_PatternId",
                        column: x => x.PatternId,
                        principalTable: "WorkTimeScheduleConfigurationElementRestrictionPatterns",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // This table is created after Projects because its ProjectId key needs the Projects
            // table to exist already.
            migrationBuilder.CreateTable(
                name: "WorkTimeScheduleConfigurationElementRestrictionWorkTypes",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    DictionaryValueId = table.Column<int>(type: "int", nullable: false),
                    ProjectId = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_WorkTimeScheduleConfigurationElementRestrictionWorkTypes", x => x.Id);
                    table.ForeignKey(
                        name: "FK_WorkTimeScheduleConfigurationElementRestrictionWorkTypes_HrComponentDictionaryValue_DictionaryValueId",
                        column: x => x.DictionaryValueId,
                        principalTable: "HrComponentDictionaryValue",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // Cascade carries the delete one level down. Deleting a pattern removes its
                    // projects, which removes their work types, which in turn removes those work
                    // types' attributes through the WorkType key below.
                    table.ForeignKey(
                        name: "FK_WorkTimeScheduleConfigurationElementRestrictionWorkTypes_WorkTimeScheduleConfigurationElementRestrictionProjects_ProjectId",
                        column: x => x.ProjectId,
                        principalTable: "WorkTimeScheduleConfigurationElementRestrictionProjects",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Besides its dictionary value, each attribute row can hang under a work type and can
            // also point to another attribute row in the same table.
            migrationBuilder.CreateTable(
                name: "WorkTimeScheduleConfigurationElementRestrictionAttributes",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    DictionaryValueId = table.Column<int>(type: "int", nullable: false),
                    AttributeId = table.Column<int>(type: "int", nullable: true),
                    WorkTypeId = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_WorkTimeScheduleConfigurationElementRestrictionAttributes", x => x.Id);
                    table.ForeignKey(
                        name: "FK_WorkTimeScheduleConfigurationElementRestrictionAttributes_HrComponentDictionaryValue_DictionaryValueId",
                        column: x => x.DictionaryValueId,
                        principalTable: "HrComponentDictionaryValue",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // This key points back at its own table, so it uses Restrict rather than
                    // Cascade. A referenced attribute row cannot be deleted while another row
                    // names it in AttributeId, and SQL Server rejects a cascade that loops back
                    // onto the same table. The name ends in a tilde because EF Core cuts
                    // identifiers down to SQL Server's 128-character limit.
                    table.ForeignKey(
                        name: "FK_WorkTimeScheduleConfigurationElementRestrictionAttributes_WorkTimeScheduleConfigurationElementRestrictionAttributes_Attribut~",
                        column: x => x.AttributeId,
                        principalTable: "WorkTimeScheduleConfigurationElementRestrictionAttributes",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // This is the last level of the cascade chain, so deleting a work type removes
                    // the attributes under it.
                    table.ForeignKey(
                        name: "FK_WorkTimeScheduleConfigurationElementRestrictionAttributes_WorkTimeScheduleConfigurationElementRestrictionWorkTypes_WorkTypeId",
                        column: x => x.WorkTypeId,
                        principalTable: "WorkTimeScheduleConfigurationElementRestrictionWorkTypes",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Each foreign key column gets its own index. This speeds up joins from parent to
            // child and the lookups SQL Server makes on delete to enforce Restrict or Cascade.
            migrationBuilder.CreateIndex(
                name: "IX_WorkTimeScheduleConfigurationElementRestrictionAttributes_AttributeId",
                table: "WorkTimeScheduleConfigurationElementRestrictionAttributes",
                column: "AttributeId");

            // Restrict on a dictionary value makes SQL Server check this column for referencing
            // rows before it allows the delete.
            migrationBuilder.CreateIndex(
                name: "IX_WorkTimeScheduleConfigurationElementRestrictionAttributes_DictionaryValueId",
                table: "WorkTimeScheduleConfigurationElementRestrictionAttributes",
                column: "DictionaryValueId");

            migrationBuilder.CreateIndex(
                name: "IX_WorkTimeScheduleConfigurationElementRestrictionAttributes_WorkTypeId",
                table: "WorkTimeScheduleConfigurationElementRestrictionAttributes",
                column: "WorkTypeId");

            // The indexes are created after all three tables, so every column they cover already
            // exists.
            migrationBuilder.CreateIndex(
                name: "IX_WorkTimeScheduleConfigurationElementRestrictionProjects_DictionaryValueId",
                table: "WorkTimeScheduleConfigurationElementRestrictionProjects",
                column: "DictionaryValueId");

            migrationBuilder.CreateIndex(
                name: "IX_WorkTimeScheduleConfigurationElementRestrictionProjects_PatternId",
                table: "WorkTimeScheduleConfigurationElementRestrictionProjects",
                column: "PatternId");

            migrationBuilder.CreateIndex(
                name: "IX_WorkTimeScheduleConfigurationElementRestrictionWorkTypes_DictionaryValueId",
                table: "WorkTimeScheduleConfigurationElementRestrictionWorkTypes",
                column: "DictionaryValueId");

            // This index backs the work-type-to-project join and the cascade from a deleted
            // project to its work types.
            migrationBuilder.CreateIndex(
                name: "IX_WorkTimeScheduleConfigurationElementRestrictionWorkTypes_ProjectId",
                table: "WorkTimeScheduleConfigurationElementRestrictionWorkTypes",
                column: "ProjectId");
        }
    }
}
