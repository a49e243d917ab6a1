/*
 * Tags a class with the name ClassFactory compares against an XML node's class attribute; ToString
 * returns that name for the comparison.
 */
using System;

namespace ClassFactoryNamespace
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class ClassNameAttribute : Attribute
    {
        private string name;
        public string Name
        {
            get { return this.name; }
        }

        public ClassNameAttribute(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
