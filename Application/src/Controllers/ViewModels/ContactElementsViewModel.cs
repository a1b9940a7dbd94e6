/*
 * Builds one compact JSON contact record per user and joins such records into a JSON array. The
 * constructor replaces null ids and names with empty strings. SerializeToStringJson writes the
 * fixed user fields, then one string entry for each visible HR component, or for each attribute of
 * a complex-object component, and looks each value up in ContactElements. MergeJsonStrings takes
 * records produced this way and wraps them in brackets with commas, without parsing them again.
 */
using System.Text;
using System.Text.Json;
using Application.Controllers.Resources;
using Domain.StringBuilderPools;

namespace Application.Controllers.ViewModels;

public class ContactElementsViewModel
{
    public ApplicationUserMinimalViewModel User { get; init; }
    public string UserId { get; init; }
    public string UserName { get; init; }
    public int GroupId { get; init; }
    public int GroupParentId { get; init; }
    public string GroupName { get; init; }
    public IList<Domain.ToRemove.ComponentValue<string>> ContactElements { get; init; }

    public ContactElementsViewModel(
        ApplicationUserMinimalViewModel user, 
        string userId,
        string userName, 
        int groupId,
        int groupParentId,
        string groupName, 
        IList<Domain.ToRemove.ComponentValue<string>> contactElements)
    {
        // User is stored exactly as given, and serialization reads Email and FacebookId from it,
        // so it must be non-null before SerializeToStringJson is called.
        User = user;
        UserId = userId ?? string.Empty;
        UserName = userName ?? string.Empty;
        GroupId = groupId;
        GroupParentId = groupParentId;
        GroupName = groupName ?? string.Empty;
        // ContactElements is stored as given as well; it is scanned once for every visible key, so
        // it must be non-null whenever the module has a visible component.
        ContactElements = contactElements;
    }

    /// <summary>
    /// Serializes this instance as a compact JSON record:
    /// <c>{userId, userName, email, groupId, groupParentId, groupName, facebookId, &lt;key&gt;, &lt;key&gt;, …}</c>,
    /// with one entry per HR component (or attribute) visible in the contact list.
    /// The key is the component (or attribute) id followed by its parent id, if it has one.
    /// </summary>
    public string SerializeToStringJson(InfoStructureAndContacModule module)
    {
        // The writer is disposed, which flushes it, when the inner using block ends, and only then
        // are the stream's bytes read.
        using var ms = new MemoryStream();
        using (var writer = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = false }))
        {
            writer.WriteStartObject();

            writer.WriteString("userId", UserId);
            writer.WriteString("userName", UserName);
            writer.WriteString("email", User.Email);
            // Ids are written as JSON strings rather than numbers; for example, GroupId 7 becomes
            // "7".
            writer.WriteString("groupId", GroupId.ToString());
            writer.WriteString("groupParentId", GroupParentId.ToString());
            writer.WriteString("groupName", GroupName);
            writer.WriteString("facebookId", User.FacebookId ?? string.Empty);

            foreach (var component in module.HrComponents)
            {
                // A component that is not visible in the contact list produces no key at all.
                if (!component.VisibleInContactList)
                    continue;

                // A complex object writes no key of its own; each of its attributes gets one
                // instead, keyed and looked up by the attribute's own id and parent id.
                if (component.Type == Domain.HrComponentType.ComplexObject)
                {
                    foreach (var attribute in component.Attributes)
                    {
                        var attributeKey = GenerateKey(attribute.Id, attribute.ParentId);
                        var attributeValue = GetContactElementValue(attribute.Id.ToString(), attribute.ParentId);
                        writer.WriteString(attributeKey, attributeValue);
                    }
                }
                else
                {
                    var componentKey = GenerateKey(component.Id, component.ParentId);
                    var componentValue = GetContactElementValue(component.Id.ToString(), component.ParentId);
                    writer.WriteString(componentKey, componentValue);
                }
            }

            writer.WriteEndObject();
        }

        // The buffered UTF-8 bytes are decoded back into a .NET string for the caller.
        return Encoding.UTF8.GetString(ms.ToArray());
    }

    /// <summary>
    /// The id and parent id are joined with no separator, and a null parent adds nothing. For
    /// example, id 12 with parent 3 gives "123", as do id 1 with parent 23 and id 123 with no
    /// parent.
    /// </summary>
    private static string GenerateKey(int id, int? parentId) => $"{id}{parentId}";

    // Duplicate ids keep the first value.
    private string GetContactElementValue(string id, int? parentId)
    {
        foreach (var element in ContactElements)
        {
            // Key is compared as text, which is why callers pass the id through ToString. A null
            // ParentId matches only a null parentId.
            if (element.Key == id && element.ParentId == parentId)
                return element.Value;
        }

        // A missing value becomes an empty string, so every visible key is still written.
        return string.Empty;
    }

    /// <summary>
    /// Joins already-serialized JSON records into one compact JSON array.
    /// </summary>
    public static string MergeJsonStrings(IEnumerable<string> jsonStrings)
    {
        // Acquire hands out a builder inside a disposable wrapper, and ToString copies the text
        // out before the using scope ends.
        using var pooled = StringBuilderPool.Acquire();
        var sb = pooled.Builder;

        sb.Append('[');
        // first suppresses the comma before the first record. An empty input gives "[]", and
        // records a, b and c give "[a,b,c]".
        var first = true;
        foreach (var json in jsonStrings)
        {
            if (!first)
                sb.Append(',');
            first = false;
            // Records are appended verbatim with no checking, so each one must already be a
            // complete JSON value.
            sb.Append(json);
        }

        sb.Append(']');
        return sb.ToString();
    }
}
