using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations;

public partial class OvertimeSummaryTransfer : Migration
{
}
