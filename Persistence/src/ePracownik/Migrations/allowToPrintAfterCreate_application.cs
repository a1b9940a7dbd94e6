using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20230710085949_allowToPrintAfterCreate_application")]
    public partial class allowToPrintAfterCreate_application : Migration
    {
    }
}
