/*
 * Holds a sort direction and an integer-to-integer order map that starts empty.
 */
namespace Application.Core.Services
{
    public class DefinitionNameSortResult
    {
        public bool Descending { get; set; }

        public Dictionary<int, int> SortOrderMap { get; set; } = new();
    }
}
