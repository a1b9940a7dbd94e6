using Persistence.Database;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20240918125519_PredefinedVisibilityColumnsConfiguration")]
    public partial class PredefinedVisibilityColumnsConfiguration : Migration
    {
    }
}
