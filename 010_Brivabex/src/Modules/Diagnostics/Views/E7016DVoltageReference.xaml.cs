/*
 * Fills a control named VoltRef with a fixed sixteen-row table that pairs positions 1 to 16 with
 * reference voltages. The table is built once in the constructor.
 */
using System.Collections.Generic;
using System.Windows.Controls;

namespace Brivabex.Modules.Diagnostics.Views
{
    /// <summary>
    /// Interaction logic for E7016DVoltageReference.xaml
    /// </summary>
    public partial class E7016DVoltageReference : UserControl
    {
        public E7016DVoltageReference()
        {
            InitializeComponent();
            // InitializeComponent must run first so that VoltRef exists. The values are strings,
            // so they display exactly as written, for example "3.90" keeps its trailing zero. They
            // fall from 4.84 at position 1 to 0.16 at position 16.
            List<Data> ts = new List<Data>
            {
                new Data(){Position="1", Voltage="4.84"},
                 new Data(){Position="2", Voltage="4.53"},
                  new Data(){Position="3", Voltage="4.22"},
                   new Data(){Position="4", Voltage="3.90"},
                    new Data(){Position="5", Voltage="3.59"},
                     new Data(){Position="6", Voltage="3.28"},
                      new Data(){Position="7", Voltage="2.97"},
                       new Data(){Position="8", Voltage="2.66"},
                        new Data(){Position="9", Voltage="2.34"},
                         new Data(){Position="10", Voltage="2.03"},
                          new Data(){Position="11", Voltage="1.72"},
                           new Data(){Position="12", Voltage="1.41"},
                            new Data(){Position="13", Voltage="1.10"},
                             new Data(){Position="14", Voltage="0.78"},
                              new Data(){Position="15", Voltage="0.47"},
                               new Data(){Position="16", Voltage="0.16"}
            };

            VoltRef.ItemsSource = ts;
        }
    }

    /// <summary>
    /// Row type with plain string properties and no change notification, so edits made to a Data
    /// object after binding don't refresh the view.
    /// </summary>
    public class Data
    {
        public string Position { get; set; }
        public string Voltage { get; set; }
    }

}
