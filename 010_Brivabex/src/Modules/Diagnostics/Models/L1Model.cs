/*
 * Builds a fixed tree of diagnostic results. An L1Model's Id picks its description, its status
 * and, for Id 1, two L2Model children, which in turn add their own L3Model children. Ids 100 and
 * 101 get a description and a status but no children.
 */
using Brivabex.Modules.Diagnostics.Infrastructure.Enums;
using Prism.Mvvm;
using System.Collections.ObjectModel;

namespace Brivabex.Modules.Diagnostics.Models
{
    public class L1Model : BindableBase
    {
        private ObservableCollection<L2Model> _Collection;
        public L1Model(int id)
        {
            Id = id;
            _Collection = new ObservableCollection<L2Model>();
            Initalize();
        }

        /// <summary>
        /// Runs from the constructor after _Collection is created, and the Adds below depend on
        /// that order. Any Id other than 1, 100 or 101 leaves Description null, Status at the
        /// enum's default and the collection empty. Example: new L1Model(1) gives "Reservoir
        /// Evacuation", Failed, and children with Ids 2 and 3.
        /// </summary>
        private void Initalize()
        {
            if (Id == 1)
            {
                Description = "Reservoir Evacuation";
                Status = StatusTypes.Failed;
                _Collection.Add(new L2Model(2));
                _Collection.Add(new L2Model(3));
            }
            else if (Id == 100)
            {
                Description = "System Evacuation";
                Status = StatusTypes.Passed;
            }
            else if (Id == 101)
            {
                Description = "System LeakCheck";
                Status = StatusTypes.Warning;
            }
        }

        public ObservableCollection<L2Model> Collection
        {
            get { return _Collection; }
        }

        public int Id { get; private set; }

        public string Description { get; private set; }

        public StatusTypes Status { get; private set; }
    }
}
