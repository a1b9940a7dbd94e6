/*
 * MediatR request without a response, carrying an application id and start date.
 */
using System;
using MediatR;

namespace Application.CaApplication.UserApplications.Commands.PreProcessUserApplication
{
    public record PreProcessUserApplicationCommand : IRequest
    {
        /// <summary>
        /// Being required, both properties must be set in the object initializer.
        /// </summary>
        public required int ApplicationId { get; set; }
        public required DateTime StartDate { get; set; }
    }
}
