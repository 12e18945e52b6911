/*
 * Chooses ParentTemplate for items whose IsParent is true and ChildTemplate for every other
 * IOverrideItemParameters.
 */
namespace Belrador.Common.Modules.Override
{
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;

    public class OverrideItemTemplateSelector : DataTemplateSelector
    {
        #region Public Properties

        public DataTemplate ChildTemplate { get; set; }

        public DataTemplate ParentTemplate { get; set; }

        #endregion

        #region Public Methods and Operators

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            try
            {
                var overrideItem = item as IOverrideItemParameters;

                // A null or non-matching item throws here. The exception is caught below and
                // written to debug output, and the base selector's result is returned instead.
                if (overrideItem == null)
                    throw new ArgumentNullException($"Item must be of type {nameof(IOverrideItemParameters)}");

                if (overrideItem.IsParent)
                {
                    // Returns null if ParentTemplate was never set, and the same holds for
                    // ChildTemplate below.
                    return this.ParentTemplate;
                }

                return this.ChildTemplate;
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);
            }

            return base.SelectTemplate(item, container);
        }

        #endregion
    }
}
