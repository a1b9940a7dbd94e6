/*
 * Counts outstanding startup tasks across threads and sets a completion flag when the count falls
 * back to zero; nothing ever clears it.
 */
namespace Application.Core.StartupTasks;

public class StartupTaskContext
{
   private int _outstandingTaskCount;
   private bool _markedIsCompleted;

   public void RegisterTask()
   {
      Interlocked.Increment(ref _outstandingTaskCount);
   }

   public void MarkTaskAsComplete()
   {
      if (Interlocked.Decrement(ref _outstandingTaskCount) == 0)
      {
         _markedIsCompleted = true;
      }
   }

   public bool IsComplete => _markedIsCompleted;
}
