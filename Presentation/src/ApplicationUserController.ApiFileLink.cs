/*
 * Returns the stored record of a user photo, found by owner id and file name. It first looks for a
 * link row of the ApplicationUserPhoto module whose ModuleId equals the id, then for the linked
 * file row carrying exactly that name. The file row is sent mapped to AppFileResource, not as file
 * content. A miss at either step yields 404.
 */
using System.Security.Claims;
using Application;
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.Core.Helpers;
using Application.Core.Services;
using Application.Core.Solid.HrComponent;
using AutoMapper;
using ePracownik_crypto;
using MailKit.Net.Smtp;
using MailKit.Security;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using MimeKit;
using Domain;
using Domain.Hr;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.AspNetCore.SignalR;
using Domain.Common;
using Google.Apis.Auth;
using Domain.ApplicationModel;
using Microsoft.Extensions.DependencyInjection;
using Application.Core.Jobs;
using Hangfire;

namespace Presentation.Controllers
{
    public partial class ApplicationUserController
    {
        [Route("ApiFileLink")]
        [HttpGet("{id}/{fileName}")]
        public async Task<IActionResult> ApiFileLink(string id, string fileName)
        {
            var module = await _context.AppFilesModules.Where(c => c.AppModuleId == (int)ModuleType.ApplicationUserPhoto && c.ModuleId == id).FirstOrDefaultAsync();

            if (module == null)
            {
                return NotFound();
            }

            // A file with the requested name that is linked to another id or module is not found,
            // because the query also requires the AppFileId from the link.
            var file = await _context.AppFiles.Where(c => c.Id == module.AppFileId && c.Name == fileName).FirstOrDefaultAsync();

            if (file == null)
            {
                return NotFound();
            }

            var resource = _mapper.Map<AppFile, AppFileResource>(file);

            return Ok(resource);
        }
    }
}
