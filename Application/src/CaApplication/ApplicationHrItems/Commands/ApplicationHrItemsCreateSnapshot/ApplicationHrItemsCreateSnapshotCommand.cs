/*
 * MediatR command with no result that carries a whole UserApplication for a snapshot of its
 * HrItems; it also implements ISecureLoggingBehaviour.
 */
using Application.CaApplication.Common.Interfaces;
using Domain;
using MediatR;

namespace Application.CaApplication.ApplicationHrItems.Commands.ApplicationHrItemsCreateSnapshot;

public record ApplicationHrItemsCreateSnapshotCommand(UserApplication UserApplication) : IRequest, ISecureLoggingBehaviour;
