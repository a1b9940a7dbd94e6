using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    public partial class DisallowAddNewValuesMigration : Migration
    {
    }
}
