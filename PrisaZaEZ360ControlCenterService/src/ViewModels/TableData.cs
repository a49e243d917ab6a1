/*
 * Pairs an item sequence with a separate long ItemsCount value.
 */
using System.Collections.Generic;

namespace PrisaZa.EZ360ControlCenterService.DataModel.ViewModels
{
    public class TableData<T>
    {
        public IEnumerable<T> TableItems { get; set; }
        public long ItemsCount { get; set; }
    }
}
