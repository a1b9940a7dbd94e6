using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20210607162534_WorkTimeScheduleErpStatus")]
    public partial class WorkTimeScheduleErpStatus : Migration
    {
    }
}
