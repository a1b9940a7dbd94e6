/*
 * Declares a MediatR request carrying one email address, whose handler answers with a single
 * string.
 */
using MediatR;
using Microsoft.EntityFrameworkCore;
using Application.Controllers.Resources;
using Newtonsoft.Json;
using System.Dynamic;

namespace Application.CaApplication.ApplicationUsers.Queries.GetApplicationUserByEmail;

public record GetApplicationUserByEmailQuery(
    string Email) :
IRequest<string>;
