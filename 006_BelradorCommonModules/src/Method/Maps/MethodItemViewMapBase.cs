/*
 * Builds the lookup tables that describe methods and their views. MethodItemViewMapBase registers
 * the views of one method, with a running index and a template name derived from the view type.
 * MethodMapBase registers methods numbered from 1, each paired with its view map, a shared
 * MethodViewItemMap and a view model. MethodViewItemMap is filled later, when MethodItem creates
 * the view items.
 */
namespace Belrador.Common.Modules.Method.Maps
{
    using Belrador.Common.Modules.Map.Base;
    using Belrador.Common.Modules.Method.ViewItem;
    using System;

    public abstract class MethodItemViewMapBase<TMethodType, TViewType> : GenericMapBase<TViewType, IMethodViewItemParameters<TMethodType, TViewType>>
    {

        #region Fields

        private readonly TMethodType _MethodType;
        private readonly string _Extension;
        /// <summary>
        /// Starts at 0 and is post-incremented for each added view, so the first view gets index 0
        /// and the second gets 1.
        /// </summary>
        private int _Index;

        #endregion Fields

        #region Constructors

        public MethodItemViewMapBase(TMethodType methodType, string extension)
        {
            _MethodType = methodType;
            _Extension = extension;
        }

        #endregion Constructors

        #region Methods

        protected void AddMapItem(TViewType viewType, string navButtonHeader, string viewTitle, bool isDefaultView = false)
        {
            // For a view type whose ToString() is Chart, the template name becomes ChartTemplate.
            string templateName = viewType.ToString() + "Template";

            MethodViewItemParameters<TMethodType, TViewType> viewItemParameters = new MethodViewItemParameters<TMethodType, TViewType>(_Index++, _MethodType, viewType, _Extension, navButtonHeader, templateName, viewTitle, isDefaultView);
            AddMapItem(viewType, viewItemParameters);
        }

        #endregion Methods
    }

    public sealed class MethodViewItemMap<TMethodType, TViewType> : GenericMapBase<TViewType, IMethodViewItem<TMethodType, TViewType>>
    {
        #region Constructors

        public MethodViewItemMap() : base() { }

        #region Methods

        /// <summary>
        /// Called by MethodItem for each view item it creates. The key is the view type, so all
        /// methods sharing this map write into one key space.
        /// </summary>
        internal void MapMethodViewItem(IMethodViewItem<TMethodType, TViewType> methodViewItem)
        {
            if (methodViewItem == null) throw new ArgumentNullException(nameof(methodViewItem));
            try
            {
                
                    AddMapItem(methodViewItem.ViewType, methodViewItem);
                
                
            }
            catch (Exception ex)
            {
                // Any exception from AddMapItem is only written to debug output and is not
                // rethrown.
                System.Diagnostics.Debug.WriteLine(ex.Message);
            }
        }

        #endregion Methods

        #endregion Constructors
    }




    public abstract class MethodMapBase<TMethodType, TViewType> : GenericMapBase<TMethodType, Item.IMethodItemParameters<TMethodType, TViewType>>
    {

        #region Fields

        /// <summary>
        /// Starts at 1 and is post-incremented, so the first method added gets index 1.
        /// MethodViewModelBase uses this index as the 1-based FilterIndex of its open-file dialog.
        /// </summary>
        private int _Index = 1;
        private MethodViewItemMap<TMethodType, TViewType> _MethodViewItemMap = new MethodViewItemMap<TMethodType, TViewType>();

        #endregion Fields

        #region Constructors

        public MethodMapBase(MethodViewItemMap<TMethodType, TViewType> methodViewItemMap)
        {
            // Replaces the instance created by the field initializer, so every method added
            // afterwards shares the caller's map.
            _MethodViewItemMap = methodViewItemMap;
        }

        #endregion Constructors

        #region Methods

        protected void AddMapItem(TMethodType methodType, MethodItemViewMapBase<TMethodType, TViewType> methodViewMap, MVVM.ViewModels.Base.IFileViewModelBase viewModel)
        {
            var methodItemParameters = new Item.MethodItemParameters<TMethodType, TViewType>(_Index++, methodViewMap, _MethodViewItemMap, viewModel);
            AddMapItem(methodType, methodItemParameters);
        }

        #endregion Methods
    }
}
