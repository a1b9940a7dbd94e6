using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20201104183839_ApplicationCategoryOrder")]
    public partial class ApplicationCategoryOrder : Migration
    {
    }
}
