/*
 * Moves user photos in UserPhotos from a text Avatar column holding base64 data URIs to a binary
 * Bytes column, and back again. Up adds Bytes, decodes each Avatar into it using SQL Server's XML
 * base64 conversion, then drops Avatar. Down mirrors this, re-encoding Bytes and choosing a MIME
 * prefix from the leading bytes. In both directions the SQL update must run after the new column
 * is added and before the old one is dropped, because it reads the column about to be removed.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Persistence.Database;


#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20241206095311_UserPhotosAsBytesMigration")]
    public partial class UserPhotosAsBytesMigration : Migration
    {
        /// <summary>
        /// The update cuts off everything up to the first comma (the "data:...;base64," prefix)
        /// before decoding. If there is no comma, CHARINDEX returns 0, so the substring starts at 1
        /// and the whole string is decoded.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-null with an empty-array default, so rows whose Avatar is null
            // keep an empty Bytes after the update.
            migrationBuilder.AddColumn<byte[]>(
                name: "Bytes",
                table: "UserPhotos",
                type: "varbinary(max)",
                nullable: false,
                defaultValue: Array.Empty<byte>());
    
            // SQL script to update the Bytes column based on Avatar Base64 string
            migrationBuilder.Sql(@"UPDATE UserPhotos
SET Bytes = CAST('' AS XML).value(
        'xs:base64Binary(sql:column(""CleanBase64""))', 'VARBINARY(MAX)')
FROM (
         SELECT Id,
                SUBSTRING(Avatar, CHARINDEX(',', Avatar) + 1, LEN(Avatar)) AS CleanBase64
         FROM UserPhotos
         WHERE Avatar IS NOT NULL
     ) AS Base64Data
WHERE UserPhotos.Id = Base64Data.Id;");
            
            // Remove the Avatar column after migrating to Bytes
            migrationBuilder.DropColumn(
                name: "Avatar",
                table: "UserPhotos");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The empty-string default fills existing rows until the update below writes each data
            // URI.
            migrationBuilder.AddColumn<string>(
                name: "Avatar",
                table: "UserPhotos",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "");
            
            // CONVERT style 1 renders the bytes as "0x" plus hex. LEFT 10 therefore compares the
            // first four bytes and LEFT 6 the first two. For WebP, characters 19–26 hold bytes
            // 9–12. Anything unmatched gets image/unknown.
            migrationBuilder.Sql(@"UPDATE UserPhotos
SET Avatar =
        CASE
            WHEN LEFT(CONVERT(VARCHAR(MAX), Bytes, 1), 10) = '0x89504E47' THEN 'data:image/png;base64,' + CAST('' AS XML).value('xs:base64Binary(sql:column(""Bytes""))', 'NVARCHAR(MAX)')  -- PNG
            WHEN LEFT(CONVERT(VARCHAR(MAX), Bytes, 1), 6) = '0xFFD8' THEN 'data:image/jpeg;base64,' + CAST('' AS XML).value('xs:base64Binary(sql:column(""Bytes""))', 'NVARCHAR(MAX)')  -- JPEG
            WHEN LEFT(CONVERT(VARCHAR(MAX), Bytes, 1), 6) = '0x424D' THEN 'data:image/bmp;base64,' + CAST('' AS XML).value('xs:base64Binary(sql:column(""Bytes""))', 'NVARCHAR(MAX)')  -- BMP
            WHEN LEFT(CONVERT(VARCHAR(MAX), Bytes, 1), 10) = '0x47494638' THEN 'data:image/gif;base64,' + CAST('' AS XML).value('xs:base64Binary(sql:column(""Bytes""))', 'NVARCHAR(MAX)')  -- GIF
            WHEN LEFT(CONVERT(VARCHAR(MAX), Bytes, 1), 10) = '0x52494646'
                AND SUBSTRING(CONVERT(VARCHAR(MAX), Bytes, 1), 19, 8) = '57454250' THEN 'data:image/webp;base64,' + CAST('' AS XML).value('xs:base64Binary(sql:column(""Bytes""))', 'NVARCHAR(MAX)')  -- WebP
            ELSE 'data:image/unknown;base64,' + CAST('' AS XML).value('xs:base64Binary(sql:column(""Bytes""))', 'NVARCHAR(MAX)')  -- Unknown
            END
WHERE Bytes IS NOT NULL;");

            // Bytes is dropped last because the update above reads it.
            migrationBuilder.DropColumn(
                name: "Bytes",
                table: "UserPhotos");
        }
    }
}
