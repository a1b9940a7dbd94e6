#pragma warning disable IDE0300

using Persistence.Database;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20221229123917_ReportCreateRead")]
    public partial class ReportCreateRead : Migration
    {
    }
}
