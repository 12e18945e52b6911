/*
 * Contract for publishing a data model through a Prism event aggregator: start or stop on a model,
 * republish everything, and turn rebroadcasting of property changes off or on.
 */
using Prism.Events;
using System.ComponentModel;

namespace Belrador.MVVM.Models
{
    public interface IDataModelPublisher<TDataModel> where TDataModel : class, INotifyPropertyChanged
    {
        void DisableOnPropertyChangedRebroadcast();
        void EnableOnPropertyChangedRebroadcast();
        void RepublishAll();
        void StartPublishing(TDataModel dataModel);
        void StopPublishing();
        void SetEventAggregator(IEventAggregator eventAggregator);
    }
}
