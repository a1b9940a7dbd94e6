using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

// ReSharper disable once CheckNamespace
namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20200814072104_EarlyExitApplicationGenerateImmediately")]
    public partial class EarlyExitApplicationGenerateImmediately : Migration
    {
    }
}
