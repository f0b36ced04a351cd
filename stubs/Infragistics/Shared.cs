// Stands in for Infragistics (Infragistics.Shared): the delegate and the serialization helper the RIS client uses.
using System.Runtime.Serialization;

namespace Infragistics.Shared
{
    /// <summary>Raised when a property of a sub-object changes.</summary>
    public delegate void SubObjectPropChangeEventHandler(PropChangeInfo propChange);

    /// <summary>Describes a property change: the object that changed and the property.</summary>
    public class PropChangeInfo
    {
        public PropChangeInfo(object source, object propId) { Source = source; PropId = propId; }
        public object Source { get; }
        public object PropId { get; }
    }
}

namespace Infragistics.Shared.Serialization
{
    public static class Utils
    {
        /// <summary>Writes a property value into the serialization info under its name.</summary>
        public static void SerializeProperty(SerializationInfo info, string name, object value)
        {
            info.AddValue(name, value);
        }
    }
}
