using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20230302114032_ApplicationHrItemUseGlobalDatePickersMigration")]
    public partial class ApplicationHrItemUseGlobalDatePickersMigration : Migration
    {
    }
}
