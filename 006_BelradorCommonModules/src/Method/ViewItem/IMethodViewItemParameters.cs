namespace Belrador.Common.Modules.Method.ViewItem
{
    /// <summary>
    /// Describes one method view: its title, header, template and ordering.
    /// </summary>
    public interface IMethodViewItemParameters
    {
        /// <summary>
        /// The file extension this view belongs to.
        /// </summary>
        string Extension { get; }

        /// <summary>
        /// An optional identifier that can be used for a specialized data template for a particular MethodViewItemParameters
        /// </summary>
        string TemplateName { get; }

        /// <summary>
        /// The title for TabItem header or ToggleButton header if the NavItem has the navigational location set to the center navbar
        /// </summary>
        string ViewTitle { get; }

        /// <summary>
        /// Very useful for distinguishing what the header for each navigation button.
        /// <para/>
        /// The property is used primarily for two reasons:
        /// <para/>
        /// 1. Factories can use this data to generate NavButtonParameters to auto-generate NavButtons
        /// <para/>
        /// 2. When communicating with the instrument, the ViewItem can contain no data, therefore it can not be used to communicate
        /// what instrument method should be selected, so there there needs to a be a way to let the instrument know which one to use.
        /// </summary>
        string NavButtonHeader { get; }

        /// <summary>
        /// Marks the view that is shown first.
        /// </summary>
        bool IsDefault { get; }

        /// <summary>
        /// Sort position of the view.
        /// </summary>
        int Index { get; }
    }

    /// <summary>
    /// TMethodType is intended as an enum like InstrumentMethod
    /// TViewType is intended as an enum like EluentFlowMethodView or SampleIntroductionMethodView.
    /// The types are to be tied back to the factory that also uses the generic types so that they can be resolved.
    /// The issue is that OperationsMethodViewItem's DNA is not unique, so another mechanism of connecting an OperationsMethodViewItem is needed.
    /// </summary>
    public interface IMethodViewItemParameters<TMethodType, TViewType> : IMethodViewItemParameters
    {
        /// <summary>
        /// The method type, used to tie this view back to its factory.
        /// </summary>
        TMethodType MethodType { get; }

        /// <summary>
        /// An enum specific to identifying what the View is (usually an adornment of the final method item)
        /// </summary>
        TViewType ViewType { get; }
    }
}
