/*
 * Adds three tables that form a hierarchy: sections that belong to a company, columns that belong
 * to a section, and column elements that link an HR component to an optional column with a boolean
 * Sign. Up creates the tables parent first, so each foreign key's principal table already exists,
 * and then indexes every foreign key column. Down drops them in reverse, child first. Deleting a
 * company cascades to its sections and their columns, but a column that still has elements cannot
 * be deleted.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20200618150952_SalaryConfiguration")]
    public partial class SalaryConfiguration : Migration
    {
        /// <summary>
        /// The tables are created in the order Sections, Columns, Elements because each one's
        /// foreign key points at a table created just before it. The Companies and HrComponents
        /// tables must already exist when this runs.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Id is an identity column, so SQL Server assigns it on insert. CompanyId is a
            // non-nullable Guid, so every section must belong to a company.
            migrationBuilder.CreateTable(
                name: "SalaryConfigurationSections",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn),
                    Name = table.Column<string>(nullable: true),
                    Description = table.Column<string>(nullable: true),
                    CompanyId = table.Column<Guid>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SalaryConfigurationSections", x => x.Id);
                    // With Cascade, deleting a company also deletes all of its sections.
                    table.ForeignKey(
                        name: "FK_SalaryConfigurationSections_Companies_CompanyId",
                        column: x => x.CompanyId,
                        principalTable: "Companies",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "SalaryConfigurationColumns",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn),
                    Name = table.Column<string>(nullable: true),
                    SalaryConfigurationSectionId = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SalaryConfigurationColumns", x => x.Id);
                    // With Cascade, deleting a section also deletes its columns. That chain can
                    // still fail at the column level because of the Restrict rule set on the
                    // elements table below.
                    table.ForeignKey(
                        name: "FK_SalaryConfigurationColumns_SalaryConfigurationSections_SalaryConfigurationSectionId",
                        column: x => x.SalaryConfigurationSectionId,
                        principalTable: "SalaryConfigurationSections",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // HrComponentId is required, but SalaryConfigurationColumnId is nullable, so an
            // element can exist without being attached to any column.
            migrationBuilder.CreateTable(
                name: "SalaryConfigurationColumnElements",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn),
                    HrComponentId = table.Column<int>(nullable: false),
                    Sign = table.Column<bool>(nullable: false),
                    SalaryConfigurationColumnId = table.Column<int>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SalaryConfigurationColumnElements", x => x.Id);
                    // Deleting an HR component cascades to every element that refers to it.
                    table.ForeignKey(
                        name: "FK_SalaryConfigurationColumnElements_HrComponents_HrComponentId",
                        column: x => x.HrComponentId,
                        principalTable: "HrComponents",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Restrict means the database refuses to delete a column while any element
                    // still refers to it. The elements must first be deleted or have their column
                    // id set to null, and this also holds when the delete arrives by cascade from
                    // a section or company.
                    table.ForeignKey(
                        name: "FK_SalaryConfigurationColumnElements_SalaryConfigurationColumns_SalaryConfigurationColumnId",
                        column: x => x.SalaryConfigurationColumnId,
                        principalTable: "SalaryConfigurationColumns",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // SQL Server does not index foreign key columns on its own. These four indexes support
            // joins on each foreign key and the lookups made during cascade and restrict checks.
            migrationBuilder.CreateIndex(
                name: "IX_SalaryConfigurationColumnElements_HrComponentId",
                table: "SalaryConfigurationColumnElements",
                column: "HrComponentId");

            migrationBuilder.CreateIndex(
                name: "IX_SalaryConfigurationColumnElements_SalaryConfigurationColumnId",
                table: "SalaryConfigurationColumnElements",
                column: "SalaryConfigurationColumnId");

            migrationBuilder.CreateIndex(
                name: "IX_SalaryConfigurationColumns_SalaryConfigurationSectionId",
                table: "SalaryConfigurationColumns",
                column: "SalaryConfigurationSectionId");

            migrationBuilder.CreateIndex(
                name: "IX_SalaryConfigurationSections_CompanyId",
                table: "SalaryConfigurationSections",
                column: "CompanyId");
        }

        /// <summary>
        /// Tables are dropped child first. Dropping columns or sections while another table still
        /// holds a foreign key to them would fail.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "SalaryConfigurationColumnElements");

            migrationBuilder.DropTable(
                name: "SalaryConfigurationColumns");

            migrationBuilder.DropTable(
                name: "SalaryConfigurationSections");
        }
    }
}
