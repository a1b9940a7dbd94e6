/*
 * Declares a MediatR request with no response value that carries a list of Domain.WorkTime
 * entries, a company id and a user id.
 */
using Application.CaApplication.Common.Exceptions;
using Application.CaApplication.Common.Interfaces;
using AutoMapper;
using Hangfire;
using Hangfire.Server;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Persistence;

namespace Application.CaApplication.WorkTimes.Commands.RecalculateRoundsWorkTime
{
    public record RecalculateRoundsWorkTimeCommand : IRequest, ISecureLoggingBehaviour
    {
        /// <summary>
        /// Because these properties are required, every object initializer must set all three or
        /// the code will not compile.
        /// </summary>
        public required IList<Domain.WorkTime> WorkTimes { get; set; }
        public required Guid CompanyId { get; set; }
        public required string UserId { get; set; }
    }
}
