#nullable disable
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    public partial class ChangeLocationApplication : Migration
    {
    }
}
