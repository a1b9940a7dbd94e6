/*
 * Serves the application version through anonymous GET endpoints. The root endpoint returns the
 * configured "Version" value unchanged. The "build" endpoint reads that value as a yy.MM.dd date
 * and compares it with the date packed into the application assembly's version. If the two fall on
 * the same day it returns the short configured string; otherwise it returns the full assembly
 * version.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Application;
using Application.Core.Configuration;

namespace Presentation.Controllers;

[Route("api/[controller]")]
[AllowAnonymous]
[ApiController]
public class VersionController : Controller
{
    private readonly Microsoft.Extensions.Configuration.IConfiguration _configuration;

    public VersionController(Microsoft.Extensions.Configuration.IConfiguration configuration)
    {
        _configuration = configuration;
    }

    [HttpGet]
    public IActionResult GetAppVersion()
    {
        return Ok(_configuration["Version"]);
    }

    [HttpGet("build")]
    public IActionResult GetBuildVersion()
    {
        // Read version from configuration (yy.MM.dd format, e.g., "26.01.23")
        var version = _configuration["Version"];
        if (string.IsNullOrWhiteSpace(version))
        {
            return Ok("0.0.0.1"); // Default fallback
        }

        // Parse yy.MM.dd format
        var parts = version.Split('.').Select(int.Parse).ToArray();
        // For example, "26.01.23" splits into 26, 1 and 23, which gives 2026-01-23; a non-numeric
        // part throws in int.Parse, and fewer than three parts throws on indexing.
        var configDate = new DateTime(2000 + parts[0], parts[1], parts[2]);

        // Get build time from assembly version (YYMMDD.HHmm)
        var buildTime = typeof(ApplicationConfiguration).Assembly.GetName().Version!;
        
        var year = 2000 + buildTime.Major;
        var month = buildTime.Minor;
        var day = buildTime.Build;
        // Revision holds hour and minute as HHmm, so 1437 gives hour 14 and minute 37.
        var hour = buildTime.Revision / 100;
        var minute = buildTime.Revision % 100;
        
        // Only the date part of this value is compared, so the hour and minute never change which
        // branch runs.
        var assemblyBuildDate = new DateTime(year, month, day, hour, minute, 0);

        // Compare dates (day + month + year)
        if (assemblyBuildDate.Date == configDate)
        {
            return Ok(version); // Return yy.MM.dd format
        }
        else
        {
            // Return full version (YY.MM.DD.HHmm)
            return Ok(buildTime.ToString());
        }
    }
}
