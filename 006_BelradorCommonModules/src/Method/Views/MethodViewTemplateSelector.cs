/*
 * Chooses a DataTemplate for method view items by looking up each item's TemplateName in the
 * application resources.
 */
namespace Belrador.Common.Modules.Method.Views
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using Belrador.Common.Modules.Method.ViewItem;

    public class MethodViewTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            try
            {
                if (item is IMethodViewItem viewItem)
                {
                    // A missing key yields null, and so does a resource that is not a DataTemplate
                    // (through the as cast); that null is returned as is.
                    return Application.Current.Resources[viewItem.TemplateName] as DataTemplate;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
                System.Diagnostics.Debug.WriteLine(ex.StackTrace);
            }

            // Items that are not IMethodViewItem fall back to the base selector. So do lookups
            // that threw, after the message and stack trace are written to debug output.
            return base.SelectTemplate(item, container);
        }
    }
}
