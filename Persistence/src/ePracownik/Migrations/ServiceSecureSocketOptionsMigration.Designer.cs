using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;


#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20240723110500_ServiceSecureSocketOptionsMigration")]
    public partial class ServiceSecureSocketOptionsMigration : Migration
    {
    }
}
