/*
 * Supplies EF Core value conversion and change-tracking helpers. IntListConverter stores an int
 * list as one semicolon-separated string and parses it back. IntListComparer and
 * ResourceOperationComparer decide when such collections count as modified, how they hash, and how
 * a snapshot is taken, so that in-place edits are detected on save.
 */
using Domain.Abstractions;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using System.Buffers;
using System.Linq.Expressions;
using System.Text.Json;

namespace Persistence.Converters;

public static class Converters {
    public static readonly ValueConverter<List<int>, string> IntListConverter = new(
        v => SerializeIntList(v!),
        v => DeserializeIntList(v!)
    );

    private static string SerializeIntList(List<int> intList) {
        // Null and empty lists both become an empty string, and an empty string reads back as an
        // empty list.
        if (intList == null || intList.Count == 0)
            return string.Empty;

        // The length is exact, not an estimate: it counts the digits of each value in invariant
        // culture plus one separator between neighbours. For example, [1, -20, 3] gives 1+3+1+2 =
        // 7 for "1;-20;3".
        int estimatedLength = intList.Sum(i => i.ToString(System.Globalization.CultureInfo.InvariantCulture).Length) + (intList.Count - 1);
        return string.Create(estimatedLength, intList, (span, list) => {
            int position = 0;
            bool first = true;
            foreach (var val in list) {
                if (!first) span[position++] = ';';
                first = false;
                string s = val.ToString(System.Globalization.CultureInfo.InvariantCulture);
                s.AsSpan().CopyTo(span.Slice(position));
                position += s.Length;
            }
        });
    }

    private static List<int> DeserializeIntList(string str) {
        // A token that is not an integer makes int.Parse throw.
        return string.IsNullOrEmpty(str) ? [] : str.Split(';').Select(int.Parse).ToList();
    }

    /// <summary>
    /// Order matters for both equality and hash. The snapshot is a fresh list, so later edits to
    /// the tracked collection compare as changes.
    /// </summary>
    public static readonly ValueComparer<ICollection<int>> IntListComparer = new(
        (c1, c2) => c1!.SequenceEqual(c2!),
        c => c.Aggregate(0, (a, v) => HashCode.Combine(a, v.GetHashCode())),
        c => c.ToList()
    );

    private static bool ResourceOperationsCompareCollections(ICollection<IResourceOperation>? c1, ICollection<IResourceOperation>? c2){
        if (c1 is null && c2 is null) return true;
        if (c1 is null || c2 is null) return false;
        // Equality is judged by comparing JSON text. Hashing uses the same text, and snapshots are
        // deserialized copies that share no instances with the tracked collection.
        return JsonSerializer.Serialize(c1) == JsonSerializer.Serialize(c2);
    }

    private static int ResourceOperationsGetCollectionHashCode(ICollection<IResourceOperation>? collection){
        if (collection is null) return 0;
        return JsonSerializer.Serialize(collection).GetHashCode();
    }

    private static ICollection<IResourceOperation>? ResourceOperationsCloneCollection(ICollection<IResourceOperation>? collection){
        if (collection is null) return null;
        return JsonSerializer.Deserialize<ICollection<IResourceOperation>?>(JsonSerializer.Serialize(collection));
    }

    public static readonly ValueComparer<ICollection<IResourceOperation>> ResourceOperationComparer = new(
        (c1, c2) => ResourceOperationsCompareCollections(c1, c2),
        c => ResourceOperationsGetCollectionHashCode(c),
        c => ResourceOperationsCloneCollection(c)!
    );
}
