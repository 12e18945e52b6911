/*
 * Adds an abstract view-model layer over the XML file handler; the constructor passes only the
 * exception log path to the base, and the load and save handlers take an untyped command
 * parameter.
 */
using System.Collections.Generic;

namespace Belrador.Common.Modules.FileHandler
{
    public abstract class BelradorXMLFileHandlerViewModel<TPayload> : BelradorXMLFileHandler<TPayload> where TPayload : class, new()
    {
        #region Constructors

        public BelradorXMLFileHandlerViewModel(string exceptionLogPath, IEnumerable<string> fileExtensions, string folderPath) : base(exceptionLogPath)
        {

        }

        #endregion Constructors
        #region Command Functions (Save/Load)

        protected void LoadFileCommandExecute(object param)
        {
        }

        protected void SaveFileCommandExecute(object param)
        {
        }

        #endregion
    }
}
