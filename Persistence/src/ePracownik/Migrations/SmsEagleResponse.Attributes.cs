namespace ePracownik.Migrations
{
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Microsoft.EntityFrameworkCore;
    using Persistence.Database;

    [DbContext(typeof(AppDbContext))]
    [Migration("20200730154328_SmsEagleResponse")]
    public partial class SmsEagleResponse : Migration
    {
    }
}
