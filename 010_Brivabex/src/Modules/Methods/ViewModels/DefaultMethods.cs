/*
 * Creates the default method file for each instrument extension that lacks one in the methods
 * folder. GenerateMethods walks every ExtensionTypes value and skips NONE and the V3 types. For
 * each remaining type it builds the path Default.<extension> in the folder and checks whether that
 * file exists. When it is missing, it calls LoadDefaultFile on a new view model of the matching
 * method type. The folder path is held in a static field that GenerateMethods sets, so the helpers
 * only work after it has run.
 */
using System;
using System.IO;
using Brivabex.Infrastructure.Directories;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Methods.ViewModels.C2;
using Brivabex.Modules.Methods.ViewModels.Ctd;
using Brivabex.Modules.Methods.ViewModels.Cts;
using Brivabex.Modules.Methods.ViewModels.Mil;
using Brivabex.Modules.Methods.ViewModels.Mpt;

namespace Brivabex.Modules.Methods.ViewModels
{
    static class DefaultMethods
    {
        /// <summary>
        /// Methods folder read from Paths.Current; it is shared by DoesMethodExist and
        /// GetMethodLocation and is refreshed on every GenerateMethods call.
        /// </summary>
        private static string _Directory;
        
        internal static void GenerateMethods()
        {
            _Directory = Paths.Current.Methods;
            
           // A member added to ExtensionTypes gets a default file here unless IgnoreExtension
           // lists it.
           foreach (ExtensionTypes ext in Enum.GetValues(typeof (ExtensionTypes)))
           {
                if (!IgnoreExtension(ext)) GenerateMethod(ext);
            }
        }

        private static bool IgnoreExtension(ExtensionTypes extension)
        {
            switch (extension)
            {
                case ExtensionTypes.NONE:
               case ExtensionTypes.V3CTD:
                case ExtensionTypes.V3MPT:
                case ExtensionTypes.V3MIL:
                case ExtensionTypes.V3LP1:
                    return true;
                default:
                    return false;
            }
        }

      private static void GenerateMethod(ExtensionTypes extension)
       {
            // An existing Default file is left as it is and never regenerated.
            if (DoesMethodExist(extension)) return;

          CreateMethod(extension);
        }

        private static bool DoesMethodExist(ExtensionTypes extension)
        {
            // Both checks must pass, so a missing folder counts as a missing file.
            if (Directory.Exists(_Directory) && File.Exists(GetMethodLocation(extension)))
            {
                return true;
            }
            return false;
        }

        private static string GetMethodLocation(ExtensionTypes extension)
        {
            // The folder string is joined without a separator, so it must end in one. An example
            // is a folder ending in a slash plus CTD3, which gives that folder followed by
            // Default.CTD3, using the enum member name.
            return $"{_Directory}Default.{extension}";
        }

        private static void CreateMethod(ExtensionTypes extension)
        {
            switch (extension)
            {
                case ExtensionTypes.NONE:
               case ExtensionTypes.V3CTD:
                case ExtensionTypes.V3MPT:
                case ExtensionTypes.V3MIL:
                case ExtensionTypes.V3LP1:
                    return;
                case ExtensionTypes.CTD3:
                    new CtdMethodViewModel().LoadDefaultFile();
                    break;
                case ExtensionTypes.MPT3:
                    new MptMethodViewModel().LoadDefaultFile();
                    break;
                case ExtensionTypes.MIL3:
                    new MilMethodViewModel().LoadDefaultFile();
                    break;
                case ExtensionTypes.CTS:
                    new CtsMethodViewModel().LoadDefaultFile();
                    break;
                case ExtensionTypes.CTSC2:
                    new C2MethodViewModel().LoadDefaultFile();
                    break;
                // Any extension not listed above, such as CTSLN2 if it is an enum member, gets the
                // CTD default file.
                default:
                    new CtdMethodViewModel().LoadDefaultFile();
                    break;
            }
        }
    }
}
