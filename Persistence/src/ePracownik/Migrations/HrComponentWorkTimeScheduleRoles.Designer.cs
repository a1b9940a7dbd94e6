using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20220114135800_HrComponentWorkTimeScheduleRoles")]
    public partial class HrComponentWorkTimeScheduleRoles : Migration
    {
    }
}
