// Stand-in for Telerik Reporting's ObjectDataSource (not served by the registry): the rows of a
// report come from a method (DataMember) of a data source class or object, called with the
// source's parameters matched to the method's parameters by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Telerik.Reporting
{
    public class ObjectDataSource
    {
        /// <summary>The data source class (a <see cref="Type"/>, made for each call) or object.</summary>
        public object DataSource { get; set; }

        /// <summary>The name of the data source's method that returns the rows.</summary>
        public string DataMember { get; set; }

        public ObjectDataSourceParameterCollection Parameters { get; } = new ObjectDataSourceParameterCollection();

        internal List<object> GetRows()
        {
            var type = DataSource as Type ?? DataSource.GetType();
            var instance = DataSource is Type ? Activator.CreateInstance(type) : DataSource;
            try
            {
                var method = type.GetMethod(DataMember);
                var arguments = method.GetParameters().Select(p => Parameters[p.Name]?.Value).ToArray();
                var rows = method.Invoke(instance, arguments) as IEnumerable;
                return rows == null ? new List<object>() : rows.Cast<object>().ToList();
            }
            finally
            {
                if (DataSource is Type) (instance as IDisposable)?.Dispose();
            }
        }
    }

    public class ObjectDataSourceParameter
    {
        public string Name { get; set; }

        public object Value { get; set; }
    }

    public class ObjectDataSourceParameterCollection : Collection<ObjectDataSourceParameter>
    {
        public ObjectDataSourceParameter this[string name] => this.FirstOrDefault(p => p.Name == name);
    }
}
