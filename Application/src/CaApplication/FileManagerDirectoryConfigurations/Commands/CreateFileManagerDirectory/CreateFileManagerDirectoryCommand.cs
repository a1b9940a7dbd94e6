/*
 * Request to create a named file manager directory, optionally under a parent directory id;
 * responds with a nullable int.
 */
using Domain.TempAbstractions.Messaging;
using MediatR;

namespace Application.CaApplication.FileManagerDirectoryConfigurations.Commands.CreateFileManagerDirectory;

public record CreateFileManagerDirectoryCommand(string Name, int? ParentId = null) : IRequest<int?>;
