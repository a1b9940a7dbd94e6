#nullable disable

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20220603112322_AllowChangeScheduleOverLimit")]
    public partial class AllowChangeScheduleOverLimit : Migration
    {
    }
}
