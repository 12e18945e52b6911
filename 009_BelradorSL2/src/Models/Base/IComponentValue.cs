namespace Belrador.SL2.Models.Base
{
    /// <summary>
    /// Interface <see cref="IComponentValue{TValue}" /> declares the markup for a class that provides a component base that
    /// allows for mapping <see cref="Belrador.SL2.Models.Base.IComponentBase" /> items at runtime.
    /// </summary>
    /// <seealso cref="IComponentBase"/>
    public interface IComponentValue<TValue> : IComponentBase
    {
        #region Property Block
        /// <summary>
        /// Gets the value of the component
        /// </summary>
        TValue Value { get; }
        #endregion
    }
}
