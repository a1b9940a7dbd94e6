/*
 * Entity Framework Core migration that adds the CompanyRcpColors table, which holds colour
 * settings tied to a row in CompanyRcpDesks. Up creates the table with its key and foreign key,
 * then indexes the desk column. Down reverses it by dropping the whole table. CompanyRcpDesks must
 * already exist when Up runs, because the foreign key points at its ID column.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    public partial class CompanyRcpColorsMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Every colour column and ResolvedColorsJson is a nullable nvarchar(max), so a row may
            // leave any of them empty. The audit columns differ: WasDeleted is a required bit,
            // while WhenModifiedUtc and WhenDeletedUtc may be null.
            migrationBuilder.CreateTable(
                name: "CompanyRcpColors",
                columns: table => new
                {
                    ID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    WhenCreatedUtc = table.Column<DateTimeOffset>(type: "datetimeoffset", nullable: false),
                    WhenModifiedUtc = table.Column<DateTimeOffset>(type: "datetimeoffset", nullable: true),
                    WasDeleted = table.Column<bool>(type: "bit", nullable: false),
                    WhenDeletedUtc = table.Column<DateTimeOffset>(type: "datetimeoffset", nullable: true),
                    CompanyRcpDeskId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Days_Go_Out_Prv_EmployeeVacationColor = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Days_Go_Out_Prv_EmployeeReqVacationColor = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Days_Go_Out_Prv_EmployeeReq4hColor = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Days_Go_Out_Prv_NotAccColor = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Days_Delegation_EmployeeDelegationColor = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Days_Delegation_EmployeeReqDelegationColor = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Days_Delegation_NotAccColor = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Days_Sut_IsColor = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Days_Sut_Is_NotAccColor = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Days_Sut_Nd_NotAccColor = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Days_Nd_Sw_IsPendingHolidayColor = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Days_Nd_Sw_NotAccColor = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Days_On_Sick_DocColor = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Days_On_Sick_NotAccColor = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Days_On_WorkColor = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Days_On_Work_NotAccColor = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ResolvedColorsJson = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    // ID is a Guid with no database default set here, so each insert has to supply
                    // its own value.
                    table.PrimaryKey("PK_CompanyRcpColors", x => x.ID);
                    // With cascade delete, removing a CompanyRcpDesks row also removes every
                    // colour row that points at it.
                    table.ForeignKey(
                        name: "FK_CompanyRcpColors_CompanyRcpDesks_CompanyRcpDeskId",
                        column: x => x.CompanyRcpDeskId,
                        principalTable: "CompanyRcpDesks",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });

            // The index is not unique, so the database allows several colour rows for one desk. It
            // speeds up lookups by desk and the cascade deletes.
            migrationBuilder.CreateIndex(
                name: "IX_CompanyRcpColors_CompanyRcpDeskId",
                table: "CompanyRcpColors",
                column: "CompanyRcpDeskId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also removes its index and foreign key, and any stored colour
            // data is lost.
            migrationBuilder.DropTable(
                name: "CompanyRcpColors");
        }
    }
}
