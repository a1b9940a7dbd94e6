using Microsoft.EntityFrameworkCore.Migrations;
#nullable disable
#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace ePracownik.Migrations;
/// <inheritdoc />
public partial class ApplicationRequireAllPrints : Migration
{
}
