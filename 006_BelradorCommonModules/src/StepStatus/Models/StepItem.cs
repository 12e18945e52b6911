/*
 * A bindable step entry shown in the step lists. It carries a fixed identity and text and a column
 * index, plus a status and colours that change only through its Set methods, and it holds child
 * steps in an observable collection. DeepClone builds a new tree through the internal copy
 * constructor, so the view models can hold copies rather than the published items themselves.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using Belrador.Common.Modules.StepStatus.Enums;
using Prism.Mvvm;
using Belrador.MVVM.Utils.DesignMode;

namespace Belrador.Common.Modules.StepStatus.Models
{
    public class StepItem : BindableBase, IStepItem
    {
        /// <summary>
        /// Numeric and single-string ids are used as both UniqueID and Id, so new StepItem(3,
        /// "Load") gets UniqueID "3" and Id "3".
        /// </summary>
        public StepItem(int id, string description, int columnIndex = 0) : this(id.ToString(), description, columnIndex)
        {            
        }

        public StepItem(string id, string description, int columnIndex = 0) : this(id, id, description, columnIndex)
        {
        }

        /// <summary>
        /// Use this form when UniqueID, which the status view model matches events on, has to
        /// differ from the displayed Id.
        /// </summary>
        public StepItem(string uniqueID, int id, string description, int columnIndex = 0) : this(uniqueID, id.ToString(), description, columnIndex)
        {
        }

        public StepItem(string uniqueID, string id, string description, int columnIndex = 0)
        {
            UniqueID = uniqueID;
            Id = id;
            Description = description;
            ColumnIndex = columnIndex;
            // Background is left null until SetBackground is called. The brushes are WPF's; where
            // the WPF runtime is not installed (the test machines) the item has none.
            DesignModeHelper.RunWpf(() => Foreground = Brushes.Black);
        }

        /// <summary>
        /// A null source returns at once, leaving all ids and text null and the item with no
        /// children. Children are cloned recursively through DeepClone, so the copy's SubStepItems
        /// hold new StepItem objects.
        /// </summary>
        internal StepItem(StepItem item)
        {
            if (item == null)
                return;
            UniqueID = item.UniqueID;
            Description = item.Description;
            DesignModeHelper.RunWpf(() =>
            {
                Foreground = item.Foreground;
                Background = item.Background;
            });
            Id = item.Id;
            Status = item.Status;
            ColumnIndex = item.ColumnIndex;
            if (item.SubStepItems.Any())
                item.SubStepItems.ToList().ForEach(q => SubStepItems.Add(q.DeepClone()));
        }

		private SolidColorBrush _Background;
		
		private SolidColorBrush _Foreground;
		
		private StepStatusTypes _Status;

		public SolidColorBrush Background
		{
			get
			{
				return _Background;
			}
			private set
			{
				SetProperty(ref _Background, value);
			}
		}
		
		public int ColumnIndex
        {
            get;
        }
        
		public string UniqueID
        {
            get;
        }

        public string Description
        {
            get;
        }

		public SolidColorBrush Foreground
		{
			get
			{
				return _Foreground;
			}
			private set
			{
				SetProperty(ref _Foreground, value);
			}
		}
		
		public string Id
		{
			get;
		}

        public ObservableCollection<StepItem> SubStepItems { get; } = new ObservableCollection<StepItem>();

		/// <summary>
		/// Status, Background and Foreground have private setters that go through SetProperty, so
		/// bound views are notified. Outside code can change them only through SetStatus,
		/// SetBackground and SetForeGround.
		/// </summary>
		public StepStatusTypes Status
		{
			get
			{
				return _Status;
			}
			private set
			{
				SetProperty(ref _Status, value);
			}
		}

        public void AddSubStepItem(StepItem value)
        {
            SubStepItems.Add(value);
        }

        public StepItem DeepClone()
        {
            return new StepItem(this);
        }

        public void SetBackground(SolidColorBrush brush)
        {
            Background = brush;
        }

        public void SetForeGround(SolidColorBrush brush)
        {
            Foreground = brush;
        }

        public void SetStatus(StepStatusTypes status)
        {
            Status = status;
        }

        /// <summary>
        /// Produces "Id. Description", for example "3. Load".
        /// </summary>
        public override string ToString()
        {
            return $"{Id}. {Description}";
        }
    }
}
