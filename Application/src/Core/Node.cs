using System;
using System.Collections.Generic;
using System.Linq;

namespace Application.Core;

/// <summary>
/// One element of a tree (group hierarchy, manager structure) with its child nodes.
/// </summary>
public class Node<T>
{
    public T Value { get; set; }
    public List<Node<T>> Children { get; set; } = new();

    public Node(T value)
    {
        Value = value;
    }
}

public static class NodeExtensions
{
    /// <summary>
    /// Builds a forest: items whose parent key equals <paramref name="rootKey"/> are the top nodes,
    /// each item's children are the items whose parent key is its key, siblings in the given order.
    /// </summary>
    public static IEnumerable<Node<T>> Hierarchize<T, TKey, TOrder>(this IEnumerable<T> items, TKey rootKey,
        Func<T, TKey> keySelector, Func<T, TKey> parentKeySelector, Func<T, TOrder> orderSelector)
    {
        var list = items.ToList();
        var byParent = list.ToLookup(parentKeySelector);

        List<Node<T>> Build(IEnumerable<T> level) => level
            .OrderBy(orderSelector)
            .Select(item => new Node<T>(item) { Children = Build(byParent[keySelector(item)]) })
            .ToList();

        return Build(list.Where(c => EqualityComparer<TKey>.Default.Equals(parentKeySelector(c), rootKey)));
    }

    /// <summary>
    /// Siblings keep the order of the items.
    /// </summary>
    public static IEnumerable<Node<T>> Hierarchize<T, TKey>(this IEnumerable<T> items, TKey rootKey,
        Func<T, TKey> keySelector, Func<T, TKey> parentKeySelector)
    {
        return items.Hierarchize(rootKey, keySelector, parentKeySelector, _ => 0);
    }

    /// <summary>
    /// Visits the node and then its descendants depth-first, with their depth (0 for this node).
    /// </summary>
    public static void Traverse<T>(this Node<T> node, Action<Node<T>, int> action, int depth = 0)
    {
        action(node, depth);
        foreach (var child in node.Children)
        {
            child.Traverse(action, depth + 1);
        }
    }

    public static IEnumerable<Node<T>> Flatten<T>(this IEnumerable<Node<T>> nodes)
    {
        foreach (var node in nodes)
        {
            yield return node;
            foreach (var child in node.Children.Flatten())
            {
                yield return child;
            }
        }
    }

    public static Node<T> FindNode<T, TKey>(this IEnumerable<Node<T>> nodes, TKey key, Func<Node<T>, TKey> keySelector)
    {
        return nodes.Flatten().FirstOrDefault(c => EqualityComparer<TKey>.Default.Equals(keySelector(c), key));
    }

    /// <summary>
    /// The node one of whose children has the key; null for a top node or a key not in the tree.
    /// </summary>
    public static Node<T> FindParentNode<T, TKey>(this IEnumerable<Node<T>> nodes, TKey key, Func<Node<T>, TKey> keySelector)
    {
        return nodes.Flatten().FirstOrDefault(c => c.Children.Any(child => EqualityComparer<TKey>.Default.Equals(keySelector(child), key)));
    }

    /// <summary>
    /// Keys of all descendants of the node, not of the node itself.
    /// </summary>
    public static List<TKey> GetAllNodeKeys<T, TKey>(this Node<T> node, Func<Node<T>, TKey> keySelector)
    {
        return node.Children.Flatten().Select(keySelector).ToList();
    }

    /// <summary>
    /// The same trees with each value converted.
    /// </summary>
    public static IEnumerable<Node<TResult>> Translate<T, TResult>(this IEnumerable<Node<T>> nodes, Func<T, TResult> selector)
    {
        return nodes.Select(node => new Node<TResult>(selector(node.Value))
        {
            Children = node.Children.Translate(selector).ToList()
        });
    }

    /// <summary>
    /// The chain from a top node down to the first node whose value matches, each node on it
    /// holding only the next one as child; null when no value matches.
    /// </summary>
    public static Node<T> FindPathTo<T>(this IEnumerable<Node<T>> nodes, Func<T, bool> predicate)
    {
        foreach (var node in nodes)
        {
            if (predicate(node.Value))
            {
                return new Node<T>(node.Value);
            }

            var below = node.Children.FindPathTo(predicate);
            if (below is not null)
            {
                return new Node<T>(node.Value) { Children = { below } };
            }
        }

        return null;
    }
}
