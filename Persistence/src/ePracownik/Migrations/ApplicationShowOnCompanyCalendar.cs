namespace ePracownik.Migrations
{
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Persistence.Database;

    [DbContext(typeof(AppDbContext))]
    [Migration("20220816142343_ApplicationShowOnCompanyCalendar")]
    public partial class ApplicationShowOnCompanyCalendar : Migration
    {
    }
}
