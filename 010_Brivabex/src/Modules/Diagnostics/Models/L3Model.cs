/*
 * Holds a fixed prompt for one diagnostic check, picked from the id when the model is built. Both
 * properties have private setters, so the model does not change after the constructor.
 */
using Prism.Mvvm;

namespace Brivabex.Modules.Diagnostics.Models
{
    public class L3Model : BindableBase
    {
        public L3Model(int id)
        {
            Id = id;
            Initialize();
        }

        /// <summary>
        /// Ids 4, 5 and 6 each get one prompt; any other id leaves Description null.
        /// </summary>
        private void Initialize()
        {
            if (Id == 4)
            {
                Description = "Please verify that the high vacuum pump is powered and turned on.";
            }
            else if (Id == 5)
            {
                Description = "Please verify that the reservoir is not leaking.";
            }
            else if (Id == 6)
            {
                Description = "Please verify that the evac reservoir valve is plugged in.";
            }
        }

        #region Id
        public int Id { get; private set; }
        #endregion
        #region Description
        public string Description { get; private set; }
        #endregion
    }
}
