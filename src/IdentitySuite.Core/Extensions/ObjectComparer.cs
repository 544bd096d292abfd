/*
 * Serializes both objects to JSON node trees and walks them together, summing a difference count.
 * Objects are compared key by key over the union of their keys, arrays as unordered sets of
 * element JSON, and scalar values by their text. A null on one side only, or a change of JSON
 * kind, counts as a single difference however large the subtree is.
 */
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

namespace IdentitySuite.Core.Extensions;

/// <summary>
/// Provides object comparison based on the JSON serialization of the objects.
/// </summary>
public static class ObjectComparer
{
    /// <summary>
    /// Never writes properties even when they are null, so a property that is null on one side
    /// still appears as a key in both trees.
    /// </summary>
    private static readonly JsonSerializerOptions _options = new()
    {
        DefaultIgnoreCondition = JsonIgnoreCondition.Never
    };

    /// <summary>
    /// Returns the number of differences (including additions and removals) between <paramref name="obj1"/> and
    /// <paramref name="obj2"/>.
    /// </summary>
    /// <returns>The count of node differences; <c>0</c> means the objects are equivalent.</returns>
    public static int CountDifferences(object obj1, object obj2)
    {
        var node1 = JsonSerializer.SerializeToNode(obj1, _options);
        var node2 = JsonSerializer.SerializeToNode(obj2, _options);

        return CompareNodes(node1, node2);
    }

    private static int CompareNodes(JsonNode? node1, JsonNode? node2)
    {
        if (node1 == null && node2 == null)
        {
            return 0;
        }

        if (node1 == null || node2 == null)
        {
            return 1;
        }

        // An object against an array, for example, counts as 1 instead of counting every child.
        if (node1.GetValueKind() != node2.GetValueKind())
        {
            return 1;
        }

        return node1 switch
        {
            JsonObject obj1 => CompareObjects(obj1, node2.AsObject()),
            JsonArray arr1 => CompareArrays(arr1, node2.AsArray()),
            JsonValue val1 => CompareValues(val1, node2),
            _ => 0
        };
    }

    private static int CompareObjects(JsonObject obj1, JsonObject obj2)
    {
        int count = 0;
        // The key union catches keys found on one side only: the missing side reads as null, and
        // CompareNodes returns 1 for it.
        HashSet<string> allKeys = new(obj1.Select(p => p.Key));
        allKeys.UnionWith(obj2.Select(p => p.Key));

        foreach (var key in allKeys)
        {
            obj1.TryGetPropertyValue(key, out var val1);
            obj2.TryGetPropertyValue(key, out var val2);
            count += CompareNodes(val1, val2);
        }

        return count;
    }

    private static int CompareArrays(JsonArray arr1, JsonArray arr2)
    {
        // Order and duplicates are ignored, so [1,2,2] against [2,1] gives 0, while [1,2] against
        // [1,3] gives 2.
        HashSet<string> set1 = new(arr1.Select(n => n?.ToJsonString() ?? "null"));
        HashSet<string> set2 = new(arr2.Select(n => n?.ToJsonString() ?? "null"));

        int added = set1.Count(e => !set2.Contains(e));
        int removed = set2.Count(e => !set1.Contains(e));

        return added + removed;
    }

    private static int CompareValues(JsonNode node1, JsonNode node2)
    {
        return node1.ToString() != node2.ToString() ? 1 : 0;
    }
}
