using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace ePracownik.Migrations;

public partial class ApplicationHrItemLog : Migration
{
}
