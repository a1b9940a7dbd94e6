/*
 * Lets System.Text.Json read and write resource operations through this interface. An integer
 * "operation" property picks the concrete command type. Its value is the matching
 * ResourceOperationType number, such as Create=0 or Edit=5.
 */
using System.Text.Json.Serialization;
using Domain.ToRemove.ResourceCommands;
using Domain.Enums;

namespace Domain.Abstractions;

/// <summary>
/// Each discriminator is the enum's integer value, so renumbering ResourceOperationType changes how
/// existing JSON maps to types.
/// </summary>
[JsonPolymorphic(TypeDiscriminatorPropertyName = "operation")]
[JsonDerivedType(typeof(CreateResourceCommand), (int)ResourceOperationType.Create)]
[JsonDerivedType(typeof(EditResourceCommand), (int)ResourceOperationType.Edit)]
[JsonDerivedType(typeof(AddToResourceCommand), (int)ResourceOperationType.Add)]
[JsonDerivedType(typeof(RemoveResourceCommand), (int)ResourceOperationType.Remove)]
[JsonDerivedType(typeof(ResourceTransferToWorkerCommand), (int)ResourceOperationType.TransferToWorker)]
[JsonDerivedType(typeof(ResourceTransferFromWorkerCommand), (int)ResourceOperationType.TransferFromWorker)]
public interface IResourceOperation
{
    void AsApplicationOperation();
    bool IsApplicationOperation();
}
