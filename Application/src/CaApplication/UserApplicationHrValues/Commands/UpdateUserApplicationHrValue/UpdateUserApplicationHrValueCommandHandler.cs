/*
 * Replaces the whole set of stored HR values for one user application with the incoming values
 * merged over the stored ones. Stored rows that the request does not match are copied into the
 * request list, and then every stored row is removed. Defaults from the application's HR item
 * model, fetched through the mediator, are filled in, and the confirmation gates are checked. The
 * merged list is then re-added along with log rows that share one separator Guid, and all of it is
 * committed by the single SaveChangesAsync at the end.
 */
using Application.Abstractions;
using Application.CaApplication.ApplicationHrItems.Queries.GetApplicationHrItems;
using Application.CaApplication.Common.Exceptions;
using Application.Core.Exceptions;
using Domain;
using Domain.Enums;
using Domain.Helpers;
using Domain.Hr;
using Domain.ToRemove;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Application.CaApplication.UserApplicationHrValues.Commands.UpdateUserApplicationHrValue
{
    public class UpdateUserApplicationHrValueCommandHandler : IRequestHandler<UpdateUserApplicationHrValueCommand>
    {
        private readonly IAppDbContext _context;

        private readonly ISender _mediator;

        public UpdateUserApplicationHrValueCommandHandler(IAppDbContext context, ISender mediator)
        {
            _context = context;
            _mediator = mediator;
        }

        public async Task Handle(UpdateUserApplicationHrValueCommand request, CancellationToken cancellationToken)
        {
            // An empty request leaves the stored values untouched rather than clearing them,
            // because nothing has been removed before this return.
            if (request.Values.Count == 0)
                return;

            var previousValues = await _context.UserApplicationHrValues.Where(x => x.UserApplicationId == request.UserApplicationId).ToListAsync(cancellationToken);

            if (previousValues.Count > 0)
            {
                foreach (var previousValue in previousValues)
                {
                    // A stored row counts as replaced only when an incoming value matches it on
                    // all four of Guid, Order, HrComponentModelId and HrComponentModelParentId; a
                    // different Order, for example, leaves the old row to be carried over as a
                    // separate value.
                    var addition = request.Values.FirstOrDefault(x =>
                        x.Guid == previousValue.Guid && x.Order == previousValue.Order &&
                        x.HrComponentModelId == previousValue.HrComponentModelId &&
                        x.HrComponentModelParentId == previousValue.HrComponentModelParentId);

                    if (addition == null)
                    {
                        // The unmatched stored row is appended to request.Values, so the caller's
                        // list is mutated and must accept additions; dates go back to Unix
                        // timestamps here and become DateTime again when entities are rebuilt
                        // below.
                        request.Values.Add(new UserApplicationHrValueResource
                        {
                            Guid = previousValue.Guid,
                            Order = previousValue.Order,
                            Value = previousValue.Value,
                            OperationType = previousValue.OperationType,
                            EndDate = previousValue.EndDate.ToUnixTimestamp(),
                            StartDate = previousValue.StartDate.ToUnixTimestamp(),
                            ValueIndex = previousValue.ValueIndex,
                            DataIndex = previousValue.DataIndex,
                            HrComponentModelId = previousValue.HrComponentModelId,
                            HrComponentModelParentId = previousValue.HrComponentModelParentId,
                            CommandType = previousValue.CommandType
                        });
                    }
                }

                // Removing every stored row loses nothing because each one was either matched by
                // an incoming value or copied into the list above; the deletion is only staged
                // until SaveChangesAsync.
                _context.UserApplicationHrValues.RemoveRange(previousValues);
            }

            var applicationData = await _context.UserApplications.Select(x => new
            {
                Id = x.Id,
                OwnerId = x.OwnerId,
                ApplicationId = x.ApplicationId
            }).FirstOrDefaultAsync(x => x.Id == request.UserApplicationId, cancellationToken);

            // Throwing here, after the removal was staged, persists nothing, since this handler
            // saves only at the end.
            if (applicationData == null)
                throw new NotFoundException(nameof(UserApplication), request.UserApplicationId);

            var hrItemsQuery = new GetApplicationHrItemsQuery(applicationData.ApplicationId, applicationData.OwnerId, applicationData.Id, true, true);

            var hrModel = await _mediator.Send(hrItemsQuery, cancellationToken);

            foreach (var hrItem in hrModel)
            {
                if (hrItem.ChildrenElements.Count > 0)
                {
                    foreach (var attribute in hrItem.ChildrenElements)
                    {
                        if (attribute.SetDefaultValue)
                        {
                            foreach (var attValue in attribute.DefaultValues)
                            {
                                // A default is added only when no value with the default's Guid
                                // exists yet for this attribute under this item.
                                var val = request.Values.FirstOrDefault(x =>
                                    x.Guid == attValue.Guid && x.HrComponentModelId == attribute.ElementId &&
                                    x.HrComponentModelParentId == hrItem.ElementId);

                                if (val == null)
                                {
                                    // The default takes its order, operation type, dates and
                                    // indexes from the first value of any element with the same
                                    // Guid, and it is skipped when no value has that Guid.
                                    // Defaults therefore only join Guid groups that the merged
                                    // list already holds, and CommandType is left at the enum's
                                    // default.
                                    var parentVal = request.Values.FirstOrDefault(x =>
                                        x.Guid == attValue.Guid);

                                    if (parentVal != null)
                                    {
                                        request.Values.Add(new UserApplicationHrValueResource
                                        {
                                            Guid = parentVal.Guid,
                                            Order = parentVal.Order,
                                            Value = attValue.Value,
                                            OperationType = parentVal.OperationType,
                                            EndDate = parentVal.EndDate,
                                            StartDate = parentVal.StartDate,
                                            ValueIndex = parentVal.ValueIndex,
                                            DataIndex = parentVal.DataIndex,
                                            HrComponentModelId = attribute.ElementId,
                                            HrComponentModelParentId = hrItem.ElementId,
                                        });
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Runs after the defaults are added, so a default placed on a dependent element counts
            // as a set value and can make the check throw.
            ValidateConfirmationGates(hrModel, request.Values);

            // Select is lazy; AddRange enumerates it, building one entity per entry of the merged
            // list.
            var values = request.Values.Select(x => new UserApplicationHrValue
            {
                Value = x.Value,
                Guid = x.Guid,
                StartDate = x.StartDate.ToDateTime(),
                EndDate = x.EndDate.ToDateTime(),
                OperationType = x.OperationType,
                ValueIndex = x.ValueIndex,
                DataIndex = x.DataIndex,
                Order = x.Order,
                HrComponentModelId = x.HrComponentModelId,
                HrComponentModelParentId = x.HrComponentModelParentId,
                UserApplicationId = request.UserApplicationId,
                CommandType = x.CommandType
            });

            _context.UserApplicationHrValues.AddRange(values);

            // One Guid per call is stamped on every log row written by this update, tying them
            // together.
            var logGuid = Guid.NewGuid();
            var logEntries = request.Values.Select(x => new UserApplicationHrValueLog
            {
                Value = x.Value,
                Guid = x.Guid,
                Order = x.Order,
                StartDate = x.StartDate.ToDateTime(),
                EndDate = x.EndDate.ToDateTime(),
                OperationType = x.OperationType,
                ValueIndex = x.ValueIndex,
                DataIndex = x.DataIndex,
                HrComponentModelId = x.HrComponentModelId,
                HrComponentModelParentId = x.HrComponentModelParentId,
                SeparatorGuid = logGuid,
                UserApplicationId = request.UserApplicationId,
                CommandType = x.CommandType
            });

            _context.UserApplicationHrValuesLog.AddRange(logEntries);

            // Removals, new values and log rows are all committed by this one call.
            await _context.SaveChangesAsync(cancellationToken);
        }

        /// <summary>
        /// Rejects the values when the child that follows an unchecked confirmation checkbox has a
        /// value. A gate is a child with ValueType Checkbox and EnablesDependentElements, and it
        /// counts as checked when any value for it under the same parent item equals "true",
        /// ignoring case. Only the next child in ChildrenElements is its dependent. With children
        /// [G, B, C] and G unchecked, a non-empty value on B throws SepException, while a value on
        /// C does not, and a gate in the last position has no dependent.
        /// </summary>
        public static void ValidateConfirmationGates(
            IEnumerable<ApplicationHrItemDto> hrItems,
            IList<UserApplicationHrValueResource> values)
        {
            foreach (var hrItem in hrItems)
            {
                if (hrItem.ChildrenElements.Count == 0)
                    continue;
                var gates = hrItem.ChildrenElements
                    .Where(c => c.ValueType == ComponentValueType.Checkbox && c.EnablesDependentElements)
                    .ToList();

                foreach (var gate in gates)
                {
                    var isChecked = values.Any(v =>
                        v.HrComponentModelId == gate.ElementId &&
                        v.HrComponentModelParentId == hrItem.ElementId &&
                        string.Equals(v.Value, "true", StringComparison.OrdinalIgnoreCase));

                    if (isChecked)
                        continue;

                    var gateIndex = hrItem.ChildrenElements.IndexOf(gate);

                    IList<ApplicationHrItemDto> dependents;

                    if (gateIndex >= 0 && gateIndex + 1 < hrItem.ChildrenElements.Count)
                    {
                        dependents = [hrItem.ChildrenElements[gateIndex + 1]];
                    }
                    else
                    {
                        dependents = [];
                    }

                    // A null or empty Value on the dependent passes, so a dependent may be cleared
                    // while its gate is unchecked.
                    if (dependents.Any(dep => values.Any(v =>
                            v.HrComponentModelId == dep.ElementId &&
                            v.HrComponentModelParentId == hrItem.ElementId &&
                            !string.IsNullOrEmpty(v.Value))))
                    {
                        throw new SepException(
                            $"Cannot set values for dependent elements when confirmation '{gate.Name}' is not checked.");
                    }
                }
            }
        }
    }
}
