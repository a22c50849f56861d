/*
 * Defines the event class for the task module and the single event name that TaskManager
 * dispatches once a task list reply has been stored.
 */
using foundation;

namespace Assets.Scripts.Module.Task.Event
{
    public class TaskEvent : EventX
    {
        public TaskEvent(string type, object data = null, bool bubbles = false) : base(type, data, bubbles) { }
        public const string BackPBTaskList = "BackPBTaskList";
    }
}
