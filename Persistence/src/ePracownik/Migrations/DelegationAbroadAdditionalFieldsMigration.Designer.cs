using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20230913081227_DelegationAbroadAdditionalFieldsMigration")]
    public partial class DelegationAbroadAdditionalFieldsMigration : Migration
    {
    }
}
