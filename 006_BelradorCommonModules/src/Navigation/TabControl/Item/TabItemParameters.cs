/*
 * Holds a tab item's view key, view type and data-template name. All three are set only in the
 * constructor and read through ITabItemParameters; templateName is null when it is omitted.
 */
using Prism.Events;
using Prism.Mvvm;

using Belrador.Common.Modules.Navigation.TabControl.Enums;

namespace Belrador.Common.Modules.Navigation.TabControl.Item
{
    public sealed class TabItemParameters<TView> : ITabItemParameters<TView>
    {
        public TabItemParameters(TView view, ViewType viewType, string templateName = null)
        {
            View = view;
            ViewType = viewType;
            TemplateName = templateName;
        }

        public string TemplateName { get; private set; }

        public TView View { get; private set; }

        public ViewType ViewType { get; private set; }
    }
}
