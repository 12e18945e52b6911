/*
 * Writes the public property values of any object as rows tied to one header id. SaveMethod checks
 * CanOpen, then TrySaveCtdMptCtsMethod runs SavingMethod and keeps every exception from reaching
 * the caller. SavingMethod loads the existing MethodParameter rows once and maps each property
 * name to a parameter id, inserting a parameter row when none matches. It then adds one Method row
 * per property, with the value stored as text.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Diagnostics;
using Belrador.Common.Data.E7200;
using Belrador.Common.Data.E7200.Models.DataSource;
using Belrador.Common.Data.Support;
using System.Linq;
using Belrador.Common.Extensions.Text;

namespace Brivabex.Modules.Methods.Models
{
    using Method = Belrador.Common.Data.E7200.Method;

    internal sealed class MethodDataSource : DataSourceModelBase
    {
        /// <summary>
        /// Every Method row written by this instance gets this header id.
        /// </summary>
        private readonly long _HeaderId;
        /// <summary>
        /// Filled at the start of each save and cleared at its end, so lookups see only the
        /// parameters that existed when that save began.
        /// </summary>
        private List<MethodParameter> _MethodParameters;

        internal MethodDataSource(string connectionStringOrName, long headerId)
            : base(connectionStringOrName)
        {
            _HeaderId = headerId;
        }

        internal void SaveMethod(object method)
        {
            if (CanOpen())
            {
                TrySaveCtdMptCtsMethod(method);
            }
        }

        private void TrySaveCtdMptCtsMethod(object method)
        {
            try
            {
                SavingMethod(method);
            }
            catch (DbEntityValidationException dbError)
            {
                var strList = EntityFrameworkExceptionHandler.GetListOfDbEntityValidationErrors(dbError, true);
            }
            catch (Exception exception)
            {
                Debug.WriteLine(exception.Message);
                Debug.WriteLine(exception.StackTrace);
            }
        }

        private void SavingMethod(object method)
        {
            _MethodParameters = GetMethodParameters();

            using (var context = new BrivabexSQL2015Entities(ConnectionString))
            {
                Type type = method.GetType();
                var fields = type.GetProperties();

                // Names are compared after Truncate(50), so properties whose names agree in the
                // part Truncate keeps share one parameter row.
                foreach (var field in fields)
                {
                    var propertyName = field.Name.Truncate(50);
                    Debug.WriteLine("Name: " + field.Name + ", Value: " + field.GetValue(method, null));
                    long methodParameterId;

                    var methodParameter = _MethodParameters.Where(x => x.Value == propertyName).FirstOrDefault();

                    if (methodParameter == null)
                    {
                        var newMethodParameter = new MethodParameter() { Value = propertyName };
                        context.MethodParameters.Add(newMethodParameter);
                        // This save runs at once so the generated MethodParameterId can go on the
                        // Method row below. The inserted parameter stays in the database even if a
                        // later property fails.
                        context.SaveChanges();

                        methodParameterId = newMethodParameter.MethodParameterId;
                    }
                    else
                    {
                        methodParameterId = methodParameter.MethodParameterId;
                    }

                    var item = new Method();
                    item.HeaderId = _HeaderId;
                    item.MethodParameterId = methodParameterId;
                    // A null property value makes ToString throw, and the save then stops before
                    // the final SaveChanges, so none of this call's Method rows are written.
                    item.Value = field.GetValue(method, null).ToString();
                    context.Methods.Add(item);
                }

                context.SaveChanges();
            }

            _MethodParameters = null;
        }

        private List<MethodParameter> GetMethodParameters()
        {
            using (var context = new BrivabexSQL2015Entities(ConnectionString))
            {
                return context.MethodParameters.ToList();
            }
        }
    }
}
