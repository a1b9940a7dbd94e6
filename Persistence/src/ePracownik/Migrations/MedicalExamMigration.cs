/*
 * An Entity Framework Core schema migration for AppDbContext. Up adds a nullable ForeignId column
 * to HrComponentUserValue. It then builds a chain of three tables (MedicalExams, MedicalExamTab
 * and MedicalExamRow), in which each table's primary key is also a cascading foreign key to the
 * table before it, so each level holds at most one row per parent row. Down undoes the same steps
 * in reverse order, dropping child tables before their parents.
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
    [Migration("20251028085854_MedicalExamMigration")]
    public partial class MedicalExamMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is nullable, so existing HrComponentUserValue rows get NULL and need no
            // default value; no foreign key or index is placed on it here.
            migrationBuilder.AddColumn<int>(
                name: "ForeignId",
                table: "HrComponentUserValue",
                type: "int",
                nullable: true);

            // This table has one column that is both its key and a reference to
            // HrComponentUserValue.Id, so an exam row can exist only for an existing value, and
            // there is at most one per value.
            migrationBuilder.CreateTable(
                name: "MedicalExams",
                columns: table => new
                {
                    HrComponentUserValueId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MedicalExams", x => x.HrComponentUserValueId);
                    // Cascade means that deleting an HrComponentUserValue removes its MedicalExams
                    // row, and that delete cascades on through MedicalExamTab and MedicalExamRow.
                    table.ForeignKey(
                        name: "FK_MedicalExams_HrComponentUserValue_HrComponentUserValueId",
                        column: x => x.HrComponentUserValueId,
                        principalTable: "HrComponentUserValue",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // This table must be created after MedicalExams, because its foreign key references
            // that table's HrComponentUserValueId column.
            migrationBuilder.CreateTable(
                name: "MedicalExamTab",
                columns: table => new
                {
                    MedicalExamId = table.Column<int>(type: "int", nullable: false),
                    Name = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MedicalExamTab", x => x.MedicalExamId);
                    table.ForeignKey(
                        name: "FK_MedicalExamTab_MedicalExams_MedicalExamId",
                        column: x => x.MedicalExamId,
                        principalTable: "MedicalExams",
                        principalColumn: "HrComponentUserValueId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MedicalExamRow",
                columns: table => new
                {
                    MedicalExamTabId = table.Column<int>(type: "int", nullable: false),
                    RowIndex = table.Column<int>(type: "int", nullable: false),
                    NegDiagnosed = table.Column<bool>(type: "bit", nullable: true),
                    DiagnosedDate = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    DiagnosedTime = table.Column<TimeSpan>(type: "time", nullable: true),
                    SymptomsFirstTime = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Symptoms = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    AppliedTreatment = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CurrentHealthCondition = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    // The key is MedicalExamTabId alone, not combined with RowIndex, so each tab
                    // can hold only one MedicalExamRow in this schema.
                    table.PrimaryKey("PK_MedicalExamRow", x => x.MedicalExamTabId);
                    table.ForeignKey(
                        name: "FK_MedicalExamRow_MedicalExamTab_MedicalExamTabId",
                        column: x => x.MedicalExamTabId,
                        principalTable: "MedicalExamTab",
                        principalColumn: "MedicalExamId",
                        onDelete: ReferentialAction.Cascade);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Tables are dropped in reverse creation order, so no table is dropped while another
            // still holds a foreign key to it.
            migrationBuilder.DropTable(
                name: "MedicalExamRow");

            migrationBuilder.DropTable(
                name: "MedicalExamTab");

            migrationBuilder.DropTable(
                name: "MedicalExams");

            // The column is dropped last, after the tables, and any values stored in it are lost
            // on rollback.
            migrationBuilder.DropColumn(
                name: "ForeignId",
                table: "HrComponentUserValue");
        }
    }
}
