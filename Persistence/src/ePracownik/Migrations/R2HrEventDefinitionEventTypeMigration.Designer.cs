#pragma warning disable CA1510
#pragma warning disable IDE0300
#pragma warning disable IDE0301

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using System.Text.Json;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    public partial class R2HrEventDefinitionEventTypeMigration : Migration
    {
    }
}
