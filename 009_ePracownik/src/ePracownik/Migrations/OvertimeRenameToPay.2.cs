using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20210208161048_OvertimeRenameToPay")]
    public partial class OvertimeRenameToPay : Migration
    {
    }
}
