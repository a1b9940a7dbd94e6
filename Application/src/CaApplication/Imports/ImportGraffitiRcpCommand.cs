/*
 * Defines an immutable MediatR request with no response value that carries an HTTP path and the id
 * of the company to import for.
 */
using System;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Domain.Common;
using Microsoft.Extensions.Hosting;
using AutoMapper;
using Application.CaApplication.Common.Extensions;
using System.Text.Json;

namespace Application.CaApplication.Imports
{
    public record ImportGraffitiRcpCommand(string HttpPath, Guid CompanyId) : IRequest;
}
