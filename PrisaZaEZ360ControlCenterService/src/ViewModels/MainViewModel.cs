/*
 * Wraps any view model object with a HasFilters flag and Filters, which the constructor makes
 * non-null.
 */
namespace PrisaZa.EZ360ControlCenterService.DataModel.ViewModels
{
    public class MainViewModel
    {
        public bool HasFilters { get; set; }
        public Filters Filters { get; set; }
        public object ViewModel { get; set; }

        public MainViewModel()
        {
            Filters = new Filters();
        }
    }
}
