/*
 * Writes a non-public instance field by name through reflection, setting state that has no public
 * setter.
 */
using System;
using System.Reflection;

namespace EldeTro.Utils
{
    public class Reflection
    {
        public static void SetField(object subject, Type subjectType, string fieldName, object fieldValue)
        {
            FieldInfo field = subjectType.GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic);
            field.SetValue(subject, fieldValue);
        }
    }
}
