/*
 * Base view model for choosing among a fixed set of methods, each tied to a file extension. It
 * builds a MethodItem for each parameter set and makes the first one current. Whenever the current
 * method changes, it publishes the method's extension both as a CurrentMethodChangedEvent and as a
 * filtered hide-behavior value, unless publishing is disabled. It listens for
 * DefaultMethodChangedEvent to switch methods by extension. Loading opens a file dialog filtered
 * by the methods' extensions and passes the path to the view model of the matching method.
 */
namespace Belrador.Common.Modules.Method.ViewModels
{
    using Belrador.Common.Modules.HideBehavior.Filtered;
    using Belrador.Common.Modules.Method.Item;
    using Belrador.Common.Modules.Method.Maps;
    using Belrador.Common.Modules.Method.Models;
    using Belrador.Common.Modules.Method.ViewItem;
    using Belrador.MVVM.Commands;
    using Belrador.MVVM.Models;
    using Belrador.MVVM.Models.Base;
    using Belrador.MVVM.ViewModels.Base;
    using Prism.Events;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;

    public abstract class MethodViewModelBase<TMethodType, TViewType> : EventAggregatorBindableBase, IRefreshable
    {
        #region Fields

        private readonly CurrentMethodChangedPublisher _CurrentMethodChangedPublisher;
        private readonly string _DefaultFolder;
        private readonly DefaultMethodChangedSubscriber _DefaultMethodChangedSubscriber;
        private MethodItem<TMethodType, TViewType> _CurrentMethod;


        private readonly HideBehaviorFilteredPublisher<string, string> _CurrentMethodHideBehaviorPublisher;
        /// <summary>
        /// When true, loading a file also makes the method matching its extension current; the
        /// constructor turns it on.
        /// </summary>
        private bool _SetCurrentMethodFromLoadDialogResult;
        /// <summary>
        /// While true, suppresses both publishers in the CurrentMethod setter and in Refresh.
        /// </summary>
        private bool _DisablePublishing;
        #endregion Fields

        #region Constructors

        public MethodViewModelBase(IEventAggregator eventAggregator, IEnumerable<IMethodItemParameters<TMethodType, TViewType>> itemParameters, string defaultFolder, string filter)
            : base(eventAggregator)
        {
            // Guards the First() calls that follow.
            if (itemParameters == null || !itemParameters.Any()) throw new ArgumentException("Method Item parameters cannot be null or empty");

            _DefaultFolder = defaultFolder;

            MethodItems = CreateMethodItems(itemParameters, filter);
            if (MethodItems == null || !MethodItems.Any()) throw new ArgumentException("Method Items cannot be null or empty");

            // The view item map comes from the first parameter set. MethodMapBase hands the same
            // map to every method it adds, and the MethodItem constructors above have already
            // filled it.
            MethodViewItemMap = itemParameters.First().MethodViewItemMap;
            ViewItems = MethodViewItemMap.Values;

            // Both publishers must exist before CurrentMethod is assigned, because its setter uses
            // them.
            _CurrentMethodChangedPublisher = new CurrentMethodChangedPublisher(eventAggregator, filter);
            _CurrentMethodHideBehaviorPublisher = new HideBehaviorFilteredPublisher<string, string>(eventAggregator, "CurrentMethod", filter);

            // Assigning the first item publishes its extension at once; _DisablePublishing is
            // still false at this point.
            CurrentMethod = MethodItems.First();

            LoadMethodCommand = new BelradorCommand(LoadMethodExecute, true);
            SaveMethodCommand = new BelradorCommand(SaveMethodExecute, true);

            // Created after the initial current method is set, so only later default-method events
            // can switch it.
            _DefaultMethodChangedSubscriber = new DefaultMethodChangedSubscriber(eventAggregator, filter);
            _DefaultMethodChangedSubscriber.DefaultMethodChanged += OnDefaultMethodChanged;

            EnableSetCurrentMethodFromLoadDialogResult();
        }

        #endregion Constructors

        #region Properties

        public MethodViewItemMap<TMethodType, TViewType> MethodViewItemMap { get; }
        #endregion Properties

        #region Methods


        public void DisablePublishing()
        {
            _DisablePublishing = true;
        }

        public void EnablePublishing()
        {
            _DisablePublishing = false;
        }

        /// <summary>
        /// Returns null when there is no current method or when its view model is not a T.
        /// </summary>
        public T GetCurrentMethodViewModel<T>()
            where T : class
        {
            return CurrentMethod?.ViewModel as T;
        }

        #endregion Methods
        #region PublicProperties

        public MethodItem<TMethodType, TViewType> CurrentMethod
        {
            get => _CurrentMethod;
            private set
            {
                // The if relies on SetProperty reporting a change, so re-assigning the same item
                // publishes nothing; Refresh covers that case.
                if (SetProperty(ref _CurrentMethod, value))
                {
                    if (!_DisablePublishing)
                    {
                        _CurrentMethodHideBehaviorPublisher.SetValue(value?.Extension);
                        _CurrentMethodChangedPublisher.RaiseCurrentMethodChanged(value?.Extension);
                    }
                }
            }
        }


        public BelradorCommand LoadMethodCommand { get; }

        public IEnumerable<MethodItem<TMethodType, TViewType>> MethodItems { get; }

        public BelradorCommand SaveMethodCommand { get; }

        public IEnumerable<IMethodViewItem> ViewItems { get; }

        #endregion PublicProperties

        #region PrivateProperties

        /// <summary>
        /// These read CurrentMethod, which the constructor sets to a non-null item, so they are not
        /// null-checked.
        /// </summary>
        private string _DefaultExtension => CurrentMethod.Extension;

        private int _ExtensionIndex => CurrentMethod.Index;

        private IEnumerable<string> _Extensions => MethodItems.Select(q => q.Extension);

        #endregion PrivateProperties

        #region PublicMethods


        public string GetFilePathFromLoadDialog()
        {
            // FilterIndex is 1-based. With methods numbered from 1 and listed in the order they
            // were added, it preselects the current method's filter entry.
            OpenFileDialog fileDialog = new OpenFileDialog
            {
                DefaultExt = _DefaultExtension,
                Filter = BuildFilter(),
                FilterIndex = _ExtensionIndex,
                InitialDirectory = _DefaultFolder
            };

            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                return fileDialog.FileName;
            }
            // Null stands for a cancelled dialog; LoadMethodFromPath returns false for it.
            return null;
        }

        public MethodItem<TMethodType, TViewType> GetMethodItemByMethodType(TMethodType methodType)
        {
            // Returns null rather than throwing when no item has that method type.
            if (!MethodItems.Any(q => q.MethodType.Equals(methodType))) return null;
            return MethodItems.First(q => q.MethodType.Equals(methodType));
        }


        /// <summary>
        /// Re-sends the current extension even when it has not changed, so listeners receive it
        /// again without CurrentMethod being reassigned.
        /// </summary>
        public void Refresh()
        {
            if (!_DisablePublishing)
            {
                _CurrentMethodChangedPublisher.RaiseCurrentMethodChanged(CurrentMethod.Extension);
                _CurrentMethodHideBehaviorPublisher.SetValue(CurrentMethod.Extension);
            }
        }


        #endregion PublicMethods
        #region ProtectedMethods

        protected void DisableSetCurrentMethodFromLoadDialogResult()
        {
            _SetCurrentMethodFromLoadDialogResult = false;
        }

        protected void EnableSetCurrentMethodFromLoadDialogResult()
        {
            _SetCurrentMethodFromLoadDialogResult = true;
        }

        /// <summary>
        /// Returns false and keeps the current method when no item matches.
        /// </summary>
        protected bool SetCurrentMethod(TMethodType methodType)
        {
            if (!MethodItems.Any(q => q.MethodType.Equals(methodType))) return false;
            CurrentMethod = MethodItems.First(q => q.MethodType.Equals(methodType));
            return true;
        }

        protected bool SetCurrentMethod(string extension)
        {
            if (string.IsNullOrWhiteSpace(extension)) return false;
            // The comparison is case-insensitive, so abc selects an item registered as ABC.
            if (!MethodItems.Any(q => q.Extension.ToUpper() == extension.ToUpper())) return false;
            CurrentMethod = MethodItems.First(q => q.Extension.ToUpper() == extension.ToUpper());
            return true;
        }
        #endregion ProtectedMethods
        #region PrivateMethods

        /// <summary>
        /// For extensions abc and xyz the result is abc files (*.abc)|*.abc|xyz files
        /// (*.xyz)|*.xyz|All files (*.*)|*.*, ending with an all-files entry.
        /// </summary>
        private string BuildFilter()
        {
            List<string> splitList = new List<string>();
            string filter = string.Empty;
            foreach (var item in _Extensions)
            {
                splitList.Add($"{item} files (*.{item})|*.{item}");
            }

            foreach (var item in splitList)
            {
                filter += $"{item}|";
            }

            filter += "All files (*.*)|*.*";
            return filter;
        }

        private IEnumerable<MethodItem<TMethodType, TViewType>> CreateMethodItems(IEnumerable<IMethodItemParameters<TMethodType, TViewType>> itemParameters, string filter)
        {
            List<MethodItem<TMethodType, TViewType>> methodItems = new List<MethodItem<TMethodType, TViewType>>();

            foreach (var item in itemParameters) methodItems.Add(new MethodItem<TMethodType, TViewType>(EventAggregator, item, filter));

            return methodItems;
        }

        private MethodItem<TMethodType, TViewType> GetMethodItemByExtension(string extension)
        {
            if (string.IsNullOrWhiteSpace(extension)) return null;
            if (!MethodItems.Any(q => q.Extension.ToUpper() == extension.ToUpper())) return null;
            return MethodItems.First(q => q.Extension.ToUpper() == extension.ToUpper());
        }

        public bool LoadMethodFromPath(string path)
        {
            if (string.IsNullOrEmpty(path)) return false;
            // Path.GetExtension returns the extension with its dot, which is trimmed, so a path
            // ending in run.abc gives abc.
            string extension = Path.GetExtension(path).TrimStart('.');

            if (_SetCurrentMethodFromLoadDialogResult) SetCurrentMethod(extension);

            // The file goes to the method matching its extension even when switching the current
            // method is disabled. Returns false when no method matches.
            return GetMethodItemByExtension(extension)?.ViewModel.LoadFromPath(path) ?? false;
        }


        protected virtual void LoadMethodExecute(object obj)
        {
            var path = GetFilePathFromLoadDialog();
            LoadMethodFromPath(path);
        }



        private void OnDefaultMethodChanged(object sender, string e)
        {
            // Blank extensions are ignored, and unknown ones leave the current method unchanged,
            // because SetCurrentMethod returns false.
            if (string.IsNullOrWhiteSpace(e)) return;
            SetCurrentMethod(e);
        }


        protected virtual void SaveMethodExecute(object obj)
        {
            // Saves only through the current method's view model.
            CurrentMethod.ViewModel.SaveToSelectedFilePath();
        }

        #endregion PrivateMethods

    }
}
