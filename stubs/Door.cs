// Stand-in for the outside Door library that the catalog program calls: reflection on any object
// (properties, methods, new instances by type name), with only the members that b4p.cs calls.
using System;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

namespace Door
{
    public class Object : IDisposable
    {
        /// <summary>Appended to a type name of the System assembly, such as "System.Diagnostics.Process".</summary>
        public static string System_NS = ", " + typeof(System.Diagnostics.Process).Assembly.FullName;

        public Object(bool unused)
        {
        }

        public object Value { get; set; }

        public void FromControl(Control control) { Value = control; }

        public void CreateNew(string typeName) { Value = Activator.CreateInstance(Type.GetType(typeName, true)); }

        /// <summary>Sets a property from text, converted to the property's type.</summary>
        public void SetProperty(string name, string value)
        {
            PropertyInfo property = Value.GetType().GetProperty(name);
            property.SetValue(Value, Convert.ChangeType(value, property.PropertyType, CultureInfo.InvariantCulture), null);
        }

        public object GetProperty(string name) { return Value.GetType().GetProperty(name).GetValue(Value, null); }

        /// <summary>Runs the method of that name that takes no arguments.</summary>
        public object RunMethod(string name) { return Value.GetType().GetMethod(name, Type.EmptyTypes).Invoke(Value, null); }

        public void Dispose() { Value = null; }
    }
}
