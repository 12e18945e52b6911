using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Belrador.MVVM.Utils.DesignMode
{
    /// <summary>
    /// Tells whether the code runs inside a visual designer. Where the WPF runtime is not installed
    /// (the test machines) there is no designer either, so the answer is false.
    /// </summary>
    public static class DesignModeHelper
    {
        public static bool IsInDesignMode()
        {
            try
            {
                return GetIsInDesignMode();
            }
            catch (FileNotFoundException)
            {
                return false;
            }
        }

        /// <summary>
        /// A temporary DependencyObject is used because the callers are not one themselves, and the
        /// design-mode query needs an element to read the attached property from.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool GetIsInDesignMode()
        {
            return DesignerProperties.GetIsInDesignMode(new DependencyObject());
        }
    }
}
