/*
 * A success flag plus an exception, starting as a failure until a caller sets IsSuccess.
 */
using System;

namespace PrisaZa.EZ360ControlCenterService.DataModel
{
    public class ResultObject
    {
        public Boolean IsSuccess { get; set; }
        public Exception Exception { get; set; }

        public ResultObject()
        {
            IsSuccess = false;
        }
    }
}
