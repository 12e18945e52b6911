/*
 * Forms the second level of the fixed diagnostic tree. Id 2 gets one L3Model child with Id 4, and
 * Id 3 gets two children with Ids 5 and 6.
 */
using Prism.Mvvm;
using System.Collections.ObjectModel;

namespace Brivabex.Modules.Diagnostics.Models
{
    public class L2Model : BindableBase
    {
        private ObservableCollection<L3Model> _Collection;
        public L2Model(int id)
        {
            Id = id;
            _Collection = new ObservableCollection<L3Model>();
            Initialize();
        }

        /// <summary>
        /// Runs from the constructor once _Collection exists. Any other Id leaves Description null
        /// and no children. The private setters raise no change notification, so the values are
        /// meant to be set only here.
        /// </summary>
        private void Initialize()
        {
            if (Id == 2)
            {
                Description = "High Vacuum Pump.";
                _Collection.Add(new L3Model(4));
            }
            else if (Id == 3)
            {
                Description = "Reservoir Leak.";
                _Collection.Add(new L3Model(5));
                _Collection.Add(new L3Model(6));
            }
        }

        public ObservableCollection<L3Model> Collection
        {
            get { return _Collection; }
        }

        public int Id { get; private set; }

        public string Description { get; private set; }
    }
}
