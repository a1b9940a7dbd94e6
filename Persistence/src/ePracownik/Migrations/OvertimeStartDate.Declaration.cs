using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;
using Persistence.Database;

namespace ePracownik.Migrations
{
    public partial class OvertimeStartDate : Migration
    {
    }
}
