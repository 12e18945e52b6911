/*
 * Covers the method screens: the default method files made at start-up, saving and loading a
 * method by path, a default file that already exists being kept, and the screens following the
 * configured default method type. MasterMethodViewModel holds one view model per method type and
 * exposes the selected one as MethodViewModel. The tests change the configuration's DefaultMethod
 * and wait for the selection, the left bar pages and the save command to follow it.
 */
using System.IO;
using System.Linq;
using System.Threading;
using Belrador.Common.Data.E7200.Enums;
using Belrador.Common.Modules.Navigation.TopNavBar.Enums;
using Brivabex.Infrastructure.Directories;
using Brivabex.Modules.Configuration.ViewModels;
using Brivabex.Modules.Methods.ViewModels;
using Brivabex.Modules.Methods.ViewModels.C2;
using Brivabex.Modules.Methods.ViewModels.Ctd;
using Brivabex.Modules.Methods.ViewModels.Cts;
using Brivabex.Modules.Methods.ViewModels.Mil;
using Brivabex.Modules.Methods.ViewModels.Mpt;
using Xunit;

namespace Brivabex.Tests.Program.Sequence
{
    using Views = Brivabex.Infrastructure.Enums.Views;

    /// <summary>The METHOD screens edit the method of the configured type, saved and loaded as a file.</summary>
    public class MethodFileTests
    {
        [Fact]
        public void DefaultMethodsAreMadeAndAMethodSavedAndLoadedBackKeepsItsValues()
        {
            using (var test = new ProgramUnderTest())
            {
                // One default file per method type must exist in the methods folder once the
                // program is up.
                Assert.All(new[] { "CTD3", "MPT3", "MIL3", "CTS", "CTSC2" }, extension => Assert.True(File.Exists($"{Paths.Current.Methods}Default.{extension}")));
                var methods = test.Screen<MasterMethodViewModel>(Views.MethodTemperatures);
                // With nothing configured, the selected method is the CTD one.
                var method = Assert.IsType<CtdMethodViewModel>(methods.MethodViewModel);
                method.BakeOutDuration = 7.5;
                method.IsSampleHeated = true;

                // "Save Method" and "Load Method" ask for the file, then save to and load from its path.
                var path = $"{Paths.Current.Methods}Test.CTD3";
                Assert.True(method.SaveToPath(path), method.FileErrorMessage);
                // The values are changed after saving, so only the load can bring them back.
                method.BakeOutDuration = 1;
                method.IsSampleHeated = false;
                // methods.MethodViewModel is the same instance as method, so this shows the load
                // writes into the selected view model.
                Assert.True(methods.MethodViewModel.LoadFromPath(path), methods.MethodViewModel.FileErrorMessage);

                Assert.Equal(7.5, method.BakeOutDuration);
                Assert.True(method.IsSampleHeated);
            }
        }

        [Fact]
        public void AnExistingDefaultMethodIsKept()
        {
            // The file is saved from the setup lambda, so the program finds it already present and
            // must keep the value 155 rather than write a fresh default.
            using (var test = new ProgramUnderTest(configuration =>
            {
                // This separate view model is disposed once its default file has been saved.
                using (var method = new CtsMethodViewModel())
                {
                    method.LoadDefaultFile();
                    method.BulkHead1BakeOutTemperature = 155;
                    Assert.True(method.SaveToDefaultFile());
                }
            }))
            {
                Assert.Equal(155, test.Screen<MasterMethodViewModel>(Views.MethodTemperatures).CtsMethodViewModel.BulkHead1BakeOutTemperature);
            }
        }

        [Fact]
        public void TheMethodScreensFollowTheDefaultMethod()
        {
            using (var test = new ProgramUnderTest())
            {
                var methods = test.Screen<MasterMethodViewModel>(Views.MethodTemperatures);
                var configuration = test.Screen<ConfigurationViewModel>(Views.Configuration);
                // Selecting the Method button in the top bar makes the left bar show the method
                // pages that Pages reads.
                test.Program.TopNavBarViewModel.Collection.Single(b => b.TopNavButtonType == TopNavButtonType.Method).IsSelected = true;
                string[] Pages() => test.Program.LeftNavBarViewModel.Collection.Where(q => q.IsVisible).Select(q => q.HeaderLine1).ToArray();
                // The method pages bind MethodViewModel: they show what its change announces.
                object shown = null;
                // shown records the view model each time MethodViewModel raises its change, which
                // proves the notification fired for every type.
                methods.PropertyChanged += (s, e) => { if (e.PropertyName == nameof(methods.MethodViewModel)) shown = methods.MethodViewModel; };

                // The selection follows the method's file extension, as a loaded method's does.
                foreach (var (type, screen) in new[] { (MethodTypes.MPT, typeof(MptMethodViewModel)), (MethodTypes.CTS, typeof(CtsMethodViewModel)), (MethodTypes.CTSC2, typeof(C2MethodViewModel)), (MethodTypes.MIL, typeof(MilMethodViewModel)) })
                {
                    configuration.DefaultMethod = type;
                    // Each DefaultMethod change is awaited until CurrentSelectedMethod matches it;
                    // CTD is not in the list because it is the starting selection and is set again
                    // at the end.
                    Assert.True(SpinWait.SpinUntil(() => methods.CurrentSelectedMethod == type, Waits.UpperBound));
                    Assert.IsType(screen, methods.MethodViewModel);
                    Assert.True(SpinWait.SpinUntil(() => screen.IsInstanceOfType(shown), Waits.UpperBound));
                }

                // A Millionaire method has its one page.
                Assert.True(SpinWait.SpinUntil(() => Pages().SequenceEqual(new[] { "FILE", "MILLIONAIRE" }), Waits.UpperBound));

                // "Save Method" saves the selected method only while that method is valid.
                methods.C2MethodViewModel.BulkHead1BakeOutTemperature = 500;
                // The value 500 makes the C2 method invalid, so selecting CTSC2 disables
                // SaveAllCommand.
                configuration.DefaultMethod = MethodTypes.CTSC2;
                Assert.True(SpinWait.SpinUntil(() => !methods.SaveAllCommand.CanExecute(null), Waits.UpperBound));
                // A CTS C2 method shows five pages.
                Assert.True(SpinWait.SpinUntil(() => Pages().SequenceEqual(new[] { "FILE", "TEMPERATURES", "FLOWS/VOLUME", "EVENTS", "OPTIONS" }), Waits.UpperBound));
                configuration.DefaultMethod = MethodTypes.CTD;
                // Switching back to the valid CTD method enables the command again, so the check
                // follows the selected method and ignores the invalid C2 one.
                Assert.True(SpinWait.SpinUntil(() => methods.SaveAllCommand.CanExecute(null), Waits.UpperBound));
            }
        }
    }
}
