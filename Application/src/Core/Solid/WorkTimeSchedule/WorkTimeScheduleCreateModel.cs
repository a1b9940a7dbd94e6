/*
 * Holds an optional schedule id and its element create models; the constructor starts Elements as
 * an empty list.
 */
namespace Application.Core.Solid.WorkTimeSchedule;

public class WorkTimeScheduleCreateModel
{
   public int? Id { get; set; }
   public ICollection<WorkTimeScheduleElementCreateModel> Elements { get; set; }

   public WorkTimeScheduleCreateModel()
   {
      Elements = new List<WorkTimeScheduleElementCreateModel>();
   }
}
