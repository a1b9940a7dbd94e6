/*
 * Sets each forward option's Order from the order element whose Key matches its Id, and gives -1
 * when there is no match, e.g. Id 7 with no Key 7.
 */
using Application.Core.Models;
using Domain;
using System.Collections.Generic;
using System.Linq;

namespace Application.DomainExtensions
{
    public static class ScheduleOptionExtensions
    {
        public static void ReorderForwardEditOptions(this ScheduleOption option, List<OrderElement<int>> orderElements)
        {
            foreach (var optionForward in option.OptionsForward)
            {
                optionForward.Order = orderElements.FirstOrDefault(x => x.Key == optionForward.Id)?.Order ?? -1;
            }
        }
    }
}
