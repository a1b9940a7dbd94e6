/*
 * Request to delete the file manager directory with the given id, returning no value.
 */
using Domain.TempAbstractions.Messaging;
using MediatR;

namespace Application.CaApplication.FileManagerDirectoryConfigurations.Commands.DeleteFileManagerDirectory;

public record DeleteFileManagerDirectoryCommand(int Id) : IRequest;
