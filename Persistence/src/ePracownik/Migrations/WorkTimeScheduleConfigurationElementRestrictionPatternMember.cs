/*
 * Creates two tables of the same shape and removes them again on rollback; each row links a row of
 * an existing restriction-pattern table to an optional HR dictionary value. Up builds each table
 * with an identity key and two foreign keys, then adds a non-unique index on every foreign-key
 * column. Down drops both tables, taking their keys and indexes with them. Both referenced tables
 * must already exist in the database when Up runs.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations
{
    [DbContext(typeof(Persistence.Database.AppDbContext))]
    [Migration("20210614133107_WorkTimeScheduleConfigurationElementRestrictionPatternMember")]
    public partial class WorkTimeScheduleConfigurationElementRestrictionPatternMember : Migration
    {
        /// <summary>
        /// The tables are created before their indexes because each CreateIndex names a table that
        /// must already exist.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The identity annotation "1, 1" starts at 1 and steps by 1, so the first rows get Id
            // 1, 2, 3. PatternId is required, but DictionaryValueId is nullable, so a row may
            // carry no dictionary value; its foreign key then is not checked.
            migrationBuilder.CreateTable(
                name: "WorkTimeScheduleConfigurationElementRestrictionPatternDestinations",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    PatternId = table.Column<int>(type: "int", nullable: false),
                    DictionaryValueId = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_WorkTimeScheduleConfigurationElementRestrictionPatternDestinations", x => x.Id);
                    // Restrict makes deleting a dictionary value fail while any row here still
                    // points at it, rather than deleting or nulling those rows.
                    table.ForeignKey(
                        name: "FK_WorkTimeScheduleConfigurationElementRestrictionPatternDestinations_HrComponentDictionaryValue_DictionaryValueId",
                        column: x => x.DictionaryValueId,
                        principalTable: "HrComponentDictionaryValue",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // Cascade deletes a pattern's rows here together with the pattern, so no row
                    // is left pointing at a missing pattern.
                    table.ForeignKey(
                        name: "FK_WorkTimeScheduleConfigurationElementRestrictionPatternDestinations_WorkTimeScheduleConfigurationElementRestrictionPatterns_P~",
                        column: x => x.PatternId,
                        principalTable: "WorkTimeScheduleConfigurationElementRestrictionPatterns",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // The second table has the same columns and delete rules as the first. Neither table
            // references the other, so a pattern may have rows in either, both or neither.
            migrationBuilder.CreateTable(
                name: "WorkTimeScheduleConfigurationElementRestrictionPatternMembers",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    PatternId = table.Column<int>(type: "int", nullable: false),
                    DictionaryValueId = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_WorkTimeScheduleConfigurationElementRestrictionPatternMembers", x => x.Id);
                    table.ForeignKey(
                        name: "FK_WorkTimeScheduleConfigurationElementRestrictionPatternMembers_HrComponentDictionaryValue_DictionaryValueId",
                        column: x => x.DictionaryValueId,
                        principalTable: "HrComponentDictionaryValue",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_WorkTimeScheduleConfigurationElementRestrictionPatternMembers_WorkTimeScheduleConfigurationElementRestrictionPatterns_Patter~",
                        column: x => x.PatternId,
                        principalTable: "WorkTimeScheduleConfigurationElementRestrictionPatterns",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // SQL Server does not index foreign-key columns on its own, so these four indexes
            // cover lookups by pattern or value and the checks run when a referenced row is
            // deleted. None is unique, so the same pattern and value pair may appear more than
            // once.
            migrationBuilder.CreateIndex(
                name: "IX_WorkTimeScheduleConfigurationElementRestrictionPatternDestinations_DictionaryValueId",
                table: "WorkTimeScheduleConfigurationElementRestrictionPatternDestinations",
                column: "DictionaryValueId");

            migrationBuilder.CreateIndex(
                name: "IX_WorkTimeScheduleConfigurationElementRestrictionPatternDestinations_PatternId",
                table: "WorkTimeScheduleConfigurationElementRestrictionPatternDestinations",
                column: "PatternId");

            migrationBuilder.CreateIndex(
                name: "IX_WorkTimeScheduleConfigurationElementRestrictionPatternMembers_DictionaryValueId",
                table: "WorkTimeScheduleConfigurationElementRestrictionPatternMembers",
                column: "DictionaryValueId");

            migrationBuilder.CreateIndex(
                name: "IX_WorkTimeScheduleConfigurationElementRestrictionPatternMembers_PatternId",
                table: "WorkTimeScheduleConfigurationElementRestrictionPatternMembers",
                column: "PatternId");
        }

        /// <summary>
        /// Neither table references the other, so the drop order does not matter; any rows they
        /// hold are lost.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "WorkTimeScheduleConfigurationElementRestrictionPatternDestinations");

            migrationBuilder.DropTable(
                name: "WorkTimeScheduleConfigurationElementRestrictionPatternMembers");
        }
    }
}
