using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20220201123854_AttachmentDefinitionCanUploadOnCreatedApplications")]
    public partial class AttachmentDefinitionCanUploadOnCreatedApplications : Migration
    {
    }
}
