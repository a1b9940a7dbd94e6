using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20200929163625_CompanyOvertimeConfiguration")]
    public partial class CompanyOvertimeConfiguration : Migration
    {
    }
}
