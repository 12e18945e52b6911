/*
 * Flattens the validation errors of a failed Entity Framework save into readable lines: the outer
 * loop walks each failing entity entry, the inner loop each of its property errors, so one entity
 * with three bad properties gives three lines.
 */
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Diagnostics;

namespace Belrador.Common.Data.Support
{
    public static class EntityFrameworkExceptionHandler
    {
        /// <summary>
        /// Turns each validation error into one line, "Entity.Property: message".
        /// </summary>
        /// <param name="writeToDebug">Also writes each line to the debug output.</param>
        public static List<string> GetListOfDbEntityValidationErrors(DbEntityValidationException exception, bool writeToDebug)
        {
            var messages = new List<string>();
            foreach (DbEntityValidationResult result in exception.EntityValidationErrors)
            {
                foreach (DbValidationError error in result.ValidationErrors)
                {
                    // The entity's short type name is used without its namespace.
                    string message = $"{result.Entry.Entity.GetType().Name}.{error.PropertyName}: {error.ErrorMessage}";
                    if (writeToDebug)
                        Debug.WriteLine(message);

                    messages.Add(message);
                }
            }

            // An exception holding no validation results gives an empty list, not null.
            return messages;
        }
    }
}
