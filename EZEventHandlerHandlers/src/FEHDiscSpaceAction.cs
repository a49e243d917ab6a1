/*
 * Exposes four typed properties (a drive letter, a path, a minimum and an actual free-space
 * figure) stored in the base-class property bag under the names held in the static fields. The
 * constructor registers each name with a null value, so a getter called before its setter sees
 * null. DiscPath then returns an empty string, and the other three getters throw
 * EParameterNotExist. Each getter also checks the stored value's runtime type and throws
 * EParameterVrongType on a mismatch. Subclasses still supply EventHandlerProcess.
 */
using System;

namespace EZEventHandler.Handlers
{
    public interface IFEHDiscSpaceAction : IFEHBaseAction
    {
        char DiscLetter { get; set; }
        string DiscPath { get; set; }
        Int64 MinFreeSpace { get; set; }
        double ActualFreeSpace { get; set; }
    }

    public abstract class FEHDiscSpaceAction : FEHBaseAction, IFEHDiscSpaceAction
    {
        public static string nameDiscLetter = "DiscLetter";
        public static string nameDiscPath = "DiscPath";
        public static string nameMinFreeSpace = "MinFreeSpace";
        public static string nameActualFreeSpace = "ActualFreeSpace";

        public FEHDiscSpaceAction() : base()
        {
            // These four calls fix the names at slots 0 to 3 of the property index in this order.
            AddProperty(nameDiscLetter, null);
            AddProperty(nameDiscPath, null);
            AddProperty(nameMinFreeSpace, null);
            AddProperty(nameActualFreeSpace, null);
        }

        public char DiscLetter
        {
            get
            {
                object value = GetProperty(nameDiscLetter);
                if (value == null)
                {
                    throw new EParameterNotExist(nameDiscLetter);
                }
                // The exact type comparison rejects values stored under this name by a direct
                // SetProperty call with another type, such as a string "C".
                if (value.GetType() != typeof(char))
                {
                    throw new EParameterVrongType(nameDiscLetter);
                }
                return (char)value;
            }
            set
            {
                SetProperty(nameDiscLetter, value);
            }
        }

        public string DiscPath
        {
            get
            {
                object value = GetProperty(nameDiscPath);
                if (value == null)
                {
                    return "";
                }
                if (!(value is string))
                {
                    throw new EParameterVrongType(nameDiscPath);
                }
                return (string)value;
            }
            set
            {
                SetProperty(nameDiscPath, value);
            }
        }

        public Int64 MinFreeSpace
        {
            get
            {
                object value = GetProperty(nameMinFreeSpace);
                if (value == null)
                {
                    throw new EParameterNotExist(nameMinFreeSpace);
                }
                // A boxed int fails this check: SetProperty("MinFreeSpace", 5) stores an Int32 and
                // this getter throws, while the typed setter boxes an Int64 and passes.
                if (value.GetType() != typeof(Int64))
                {
                    throw new EParameterVrongType(nameMinFreeSpace);
                }
                return (Int64)value;
            }
            set
            {
                SetProperty(nameMinFreeSpace, value);
            }
        }

        public double ActualFreeSpace
        {
            get
            {
                object value = GetProperty(nameActualFreeSpace);
                if (value == null)
                {
                    throw new EParameterNotExist(nameActualFreeSpace);
                }
                // Only a boxed double passes, so a float or Int64 stored by name throws here.
                if (value.GetType() != typeof(double))
                {
                    throw new EParameterVrongType(nameActualFreeSpace);
                }
                return (double)value;
            }
            set
            {
                SetProperty(nameActualFreeSpace, value);
            }
        }
    }
}
