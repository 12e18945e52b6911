/*
 * Supplies a fixed list of three L1Model items, built with the values 1, 100 and 101, for binding.
 */
using Belrador.MVVM.ViewModels.Base;
using Brivabex.Modules.Diagnostics.Infrastructure.Enums;
using Brivabex.Modules.Diagnostics.Models;
using Prism.Mvvm;
using System;
using System.Collections.ObjectModel;

namespace Brivabex.Modules.Diagnostics.Modules.Automated.ViewModels
{
    public class DataViewModel :BindableBase
    {
        private ObservableCollection<L1Model> _Collection; 
        /// <summary>
        /// There is no design-time check here, so the same three items are created in the designer
        /// and at run time.
        /// </summary>
        public DataViewModel()
        {
            _Collection = new ObservableCollection<L1Model>();
            Initalize();
        }

        /// <summary>
        /// Typed as Object, so binding code sees only the runtime
        /// ObservableCollection&lt;L1Model&gt; behind it.
        /// </summary>
        public Object Collection
        {
            get
            {
                return _Collection;
            }
        }
        
        private void Initalize()
        {
            _Collection.Add(new L1Model(1));
            _Collection.Add(new L1Model(100));
            _Collection.Add(new L1Model(101));
            
        }
    }
}
