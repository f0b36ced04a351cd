using System;
using System.ComponentModel;
using System.Reflection;

namespace Velneto.RISr2.Lib.util
{
    /// <summary>
    /// Adds and removes event handlers by event name, and drops every handler an object holds so
    /// that its subscribers can be collected.
    /// </summary>
    public static class EventHelper
    {
        private const BindingFlags AllInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static void RegisterEvent(object target, string eventName, Delegate handler)
        {
            GetEvent(target, eventName).AddEventHandler(target, handler);
        }

        public static void UnRegisterEvent(object target, string eventName, Delegate handler)
        {
            GetEvent(target, eventName).RemoveEventHandler(target, handler);
        }

        /// <summary>
        /// Clears the delegate field behind each field-like event, up the type hierarchy, and for a
        /// component the handler list that its property-style events share.
        /// </summary>
        public static void UnRegisterAllEvents(object target)
        {
            if (target == null)
                return;
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                foreach (EventInfo ev in type.GetEvents(AllInstance | BindingFlags.DeclaredOnly))
                {
                    FieldInfo field = type.GetField(ev.Name, AllInstance | BindingFlags.DeclaredOnly);
                    if (field != null && typeof(Delegate).IsAssignableFrom(field.FieldType))
                        field.SetValue(target, null);
                }
            }
            if (target is Component)
            {
                PropertyInfo events = typeof(Component).GetProperty("Events", AllInstance);
                EventHandlerList list = events.GetValue(target, null) as EventHandlerList;
                if (list != null)
                    list.Dispose();
            }
        }

        private static EventInfo GetEvent(object target, string eventName)
        {
            EventInfo ev = target.GetType().GetEvent(eventName, AllInstance);
            if (ev == null)
                throw new ArgumentException("No event " + eventName + " on " + target.GetType().FullName, "eventName");
            return ev;
        }
    }
}
