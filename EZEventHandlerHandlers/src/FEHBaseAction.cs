/*
 * Defines the completion delegates and a handler base that keeps named values in a property bag.
 * Values live in an ArrayList in insertion order, and a Hashtable maps each name to its slot.
 * Subclasses such as FEHDiscSpaceAction register names and read them back through typed
 * properties, and call EndOfHandling to raise OnEndOfHandling.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace EZEventHandler.Handlers
{
    public delegate void EndEventHandler();
    public delegate void EndEventWithParamHandler(string param);

    public interface IFEHBaseAction
    {
        event EndEventHandler OnEndOfHandling;

        void EventHandlerProcess();

        void AddProperty(string name, object obj);
        void SetProperty(string name, object obj);
        object GetProperty(string name);
        IEnumerator GetPropertyIndex();
    }

    public abstract class FEHBaseAction : IFEHBaseAction
    {
        public class EParameterNotExist : Exception
        {
            public EParameterNotExist(string paramName)
                : base(paramName + notExist)
            {
            }

            private static string notExist = " is not exist.";
        }

        public class EParameterVrongType : Exception
        {
            public EParameterVrongType(string paramName)
                : base(paramName + vrongType)
            {
            }

            private static string vrongType = " have vrong type of value.";
        }


        public abstract void EventHandlerProcess();
        

        protected void EndOfHandling()
        {
            if (OnEndOfHandling != null)
                OnEndOfHandling();
        }
        

        public event EndEventHandler OnEndOfHandling;

        private ArrayList propertyIndex = new ArrayList();
        private Hashtable propertyList = new Hashtable();

        public void AddProperty(string name, object obj)
        {
            // Re-adding a known name overwrites its slot and keeps its position: after adding "A"
            // then "B" (slots 0 and 1), adding "A" again replaces slot 0 and Count stays 2.
            if (propertyList.ContainsKey(name))
            {
                propertyIndex[(int)propertyList[name]] = obj;
            }
            else
            {
                propertyIndex.Add(obj);
                propertyList.Add(name, propertyIndex.Count - 1);
            }
        }

        public void SetProperty(string name, object obj)
        {
            // SetProperty is identical to AddProperty, so setting an unknown name registers it
            // instead of failing.
            AddProperty(name, obj);
        }

        public object GetProperty(string name)
        {
            if (!propertyList.ContainsKey(name))
            {
                // A missing name and a name stored with a null value both yield null here, so
                // callers cannot tell them apart.
                return null;
            }
            return propertyIndex[(int)propertyList[name]];
        }
        public IEnumerator GetPropertyIndex()
        {
            // Enumerates the values only, in first-registration order, without their names.
            return propertyIndex.GetEnumerator();
        }
    }
}
