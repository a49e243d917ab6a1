/*
 * Builds a one-line description of an object by reflection: its type name, then each public
 * instance property declared on that type with its current value.
 */
using System.Reflection;
using System.Text;

namespace EldeTro.Utils
{
    public class Object
    {
        public static string ToString(object o)
        {
            var objectType = o.GetType();
            //use a stringbuilder for better performance, much faster than string concatenation operator
            var returnValue = new StringBuilder();

            returnValue.Append(objectType.Name);

            // DeclaredOnly leaves out inherited properties, so a subclass lists only its own.
            var properties = objectType.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);

            foreach (var property in properties)
            {
                //get the value
                var value = property.GetValue(o, null);

                // Null values print as empty, giving e.g. "Point | X=1 | Y=".
                returnValue.AppendFormat(" | {0}={1}", property.Name, value ?? string.Empty);

            }

            return returnValue.ToString();
        }
    }
}
