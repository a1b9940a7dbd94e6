namespace ePracownik.Migrations;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;


using Persistence.Database;

public partial class UserApplicationHrItemValue: Migration
{
}
