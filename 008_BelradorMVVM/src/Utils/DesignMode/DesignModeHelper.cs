using System;
using System.ComponentModel;
using System.IO;
using System.Windows;

namespace Belrador.MVVM.Utils.DesignMode
{
    /// <summary>
    /// Tells whether the code runs inside a visual designer, and runs the calls into WPF that view
    /// models make. Where the WPF runtime is not installed (the test machines) there is no designer
    /// and no view, so such calls are skipped.
    /// </summary>
    public static class DesignModeHelper
    {
        public static bool IsInDesignMode()
        {
            bool isInDesignMode = false;
            // A temporary DependencyObject is used because the callers are not one themselves, and
            // the design-mode query needs an element to read the attached property from.
            RunWpf(() => isInDesignMode = DesignerProperties.GetIsInDesignMode(new DependencyObject()));
            return isInDesignMode;
        }

        /// <summary>
        /// The call is compiled on its own, so the caller does not load WPF before it is reached.
        /// Returns false when the call was skipped.
        /// </summary>
        public static bool RunWpf(Action call)
        {
            try
            {
                call();
                return true;
            }
            catch (FileNotFoundException)
            {
                return false;
            }
        }
    }
}
