using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20251128005642_AddDisableWeeklyNormExceededAlert")]
    public partial class AddDisableWeeklyNormExceededAlert : Migration
    {
    }
}
