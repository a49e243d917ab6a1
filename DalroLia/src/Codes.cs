/*
 * Keeps a table that maps each code name to its own table of attributes and answers lookups on it.
 * GetCodeAttr gives back the name it was passed when the code or the attribute is missing.
 */
namespace DalroLia
{
    using System;
    using System.Collections;

    public class Codes
    {
        public static string NODE_NAME = "codes";
        private Hashtable _codes = new Hashtable();

        internal void Add(object codeName, object codeValue)
        {
            this._codes.Add(codeName, codeValue);
        }

        internal string GetCodeAttr(string name, string attr)
        {
            if (this._codes.ContainsKey(name))
            {
                // The cast assumes every stored value is a Hashtable of attribute name to string,
                // so Add must be given one as codeValue.
                Hashtable hashtable = (Hashtable) this._codes[name];
                if (hashtable.Contains(attr))
                {
                    return (string) hashtable[attr];
                }
            }
            return name;
        }

        internal bool IsCodeExists(string name)
        {
            if (this._codes.ContainsKey(name))
            {
                return true;
            }
            return false;
        }
    }
}
