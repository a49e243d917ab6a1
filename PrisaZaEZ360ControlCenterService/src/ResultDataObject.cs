/*
 * Result wrapper with a success flag, an exception and data; it starts as a failure.
 */
using System;

namespace PrisaZa.EZ360ControlCenterService.DataModel
{
    public class ResultDataObject<T>
    {
        public Boolean IsSuccess { get; set; }
        public Exception Exception { get; set; }
        public T Data { get; set; }

        public ResultDataObject()
        {
            // For a nullable T a default of the underlying type is built, e.g. int? gives 0, not
            // null. A string stays null, and a T with no parameterless constructor throws here.
            Type targetType = Nullable.GetUnderlyingType(typeof(T));
            if(typeof(T) != typeof(string))
                Data = (T)Activator.CreateInstance(targetType ?? typeof(T));
            IsSuccess = false;
        }
    }
}
