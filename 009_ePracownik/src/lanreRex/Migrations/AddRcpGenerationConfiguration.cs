using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20251106081135_AddRcpGenerationConfiguration")]
    public partial class AddRcpGenerationConfiguration : Migration
    {
    }
}
