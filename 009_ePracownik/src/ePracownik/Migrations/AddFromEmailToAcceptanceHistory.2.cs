#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250811201202_AddFromEmailToAcceptanceHistory")]
    public partial class AddFromEmailToAcceptanceHistory : Migration
    {
    }
}
