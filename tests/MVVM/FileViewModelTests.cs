/*
 * Tests the file load and save behaviour of two view model bases through a small bindable model
 * with two properties. SampleViewModel works with a default file in a temporary folder.
 * SampleFileViewModel registers extensions and saves or loads by explicit path. The default-file
 * tests check four cases: a saved file is read back, a missing file is written from the model's
 * defaults, a corrupt file falls back to those defaults, and a failed load leaves a reason in
 * FileErrorMessage.
 */
using System;
using System.IO;
using System.Threading;
using Belrador.MVVM.Models;
using Belrador.MVVM.ViewModels.Base;
using Prism.Mvvm;
using Xunit;

namespace Brivabex.Tests.MVVM
{
    public class SampleModel : BindableBase, IFileModel<SampleModel>
    {
        int _Setpoint;
        string _Name;

        public int Setpoint { get { return _Setpoint; } set { SetProperty(ref _Setpoint, value); } }
        public string Name { get { return _Name; } set { SetProperty(ref _Name, value); } }

        /// <summary>
        /// The missing-file and corrupt-file tests check for these values (40 and "Default") to
        /// tell that defaults were applied.
        /// </summary>
        public void SetDefaultValues()
        {
            Setpoint = 40;
            Name = "Default";
        }

        /// <summary>
        /// Both fields are an int and a string, so a member-wise copy gives an independent clone.
        /// </summary>
        public SampleModel ShallowClone() => (SampleModel)MemberwiseClone();
    }

    public class SampleViewModel : IOViewModelBase<SampleModel>
    {
        public SampleViewModel(string folder)
        {
            Model = new SampleModel();
            DefaultFolder = folder;
            DefaultExtension = "Sample";
        }

        /// <summary>
        /// Model and DefaultFilePath are protected in the base, so these two properties expose them
        /// for the assertions.
        /// </summary>
        public SampleModel Data => Model;
        public string DefaultPath => DefaultFilePath;

        protected override SampleModel Model { get; set; }

        protected override void SetModelDefaultValues() => Model.SetDefaultValues();
    }

    public class SampleFileViewModel : BelradorFileViewModelBase<SampleModel>
    {
        public SampleFileViewModel(params string[] extensions)
        {
            // The first extension becomes the default, and the loop then registers every
            // extension, the first one included.
            SetDefaultExtensionAndExportFormat(extensions[0]);
            foreach (var extension in extensions)
                AddExtensionAndExportFormat(extension);
        }
    }

    public class FileViewModelTests
    {
        [Fact]
        public void SavedDefaultFileIsReadBack()
        {
            using (var dir = new TestDirectory())
            {
                var saved = new SampleViewModel(dir.Path + "/");
                saved.Data.Setpoint = 275;
                saved.Data.Name = "Bake";
                saved.SaveDefaultCommand.Execute(null);
                // The save command may still be busy when Execute returns, so the test waits until
                // it is idle and the file exists.
                Assert.True(SpinWait.SpinUntil(() => !saved.SaveDefaultCommand.IsBusy && File.Exists(saved.DefaultPath), Waits.UpperBound));

                var loaded = new SampleViewModel(dir.Path + "/");
                Assert.True(loaded.LoadDefaultFile());
                Assert.Equal(275, loaded.Data.Setpoint);
                Assert.Equal("Bake", loaded.Data.Name);
            }
        }

        [Fact]
        public void MissingDefaultFileIsWrittenFromDefaults()
        {
            using (var dir = new TestDirectory())
            {
                var vm = new SampleViewModel(dir.Path + "/");
                // With no file present the load returns false, yet it leaves the defaults in the
                // model and writes them to DefaultPath.
                Assert.False(vm.LoadDefaultFile());
                Assert.Equal(40, vm.Data.Setpoint);
                Assert.True(File.Exists(vm.DefaultPath));

                var again = new SampleViewModel(dir.Path + "/");
                Assert.True(again.LoadDefaultFile());
                Assert.Equal("Default", again.Data.Name);
            }
        }

        [Fact]
        public void CorruptDefaultFileFallsBackToDefaults()
        {
            using (var dir = new TestDirectory())
            {
                var vm = new SampleViewModel(dir.Path + "/");
                // The XML is cut off mid-element, so it cannot be read back as a model.
                File.WriteAllText(vm.DefaultPath, "<SampleModel><Setpoint>not a number");
                // The model is set to 99 first, so the later check for 40 shows that defaults were
                // applied again rather than left unchanged.
                vm.Data.Setpoint = 99;

                Assert.False(vm.LoadDefaultFile());
                Assert.Equal(40, vm.Data.Setpoint);
                Assert.Contains("could not be loaded", vm.FileErrorMessage);

                var again = new SampleViewModel(dir.Path + "/");
                Assert.True(again.LoadDefaultFile());
            }
        }

        [Fact]
        public void LoadFromMissingPathReportsTheReason()
        {
            using (var dir = new TestDirectory())
            {
                IFileViewModelBase vm = new SampleViewModel(dir.Path + "/");
                Assert.False(vm.LoadFromPath(Path.Combine(dir.Path, "none.Sample")));
                Assert.Contains("does not exist", vm.FileErrorMessage);
            }
        }

        /// <summary>
        /// A save keeps the extension that ends the chosen name, whatever other extension text the
        /// name or its folder holds; with no default folder the whole name is shown.
        /// </summary>
        [Fact]
        public void SaveKeepsTheNamesOwnExtension()
        {
            using (var dir = new TestDirectory())
            {
                var vm = new SampleFileViewModel("CTS", "CTSC2");
                var path = Path.Combine(dir.Path, "run.CTSC2");
                Assert.True(vm.SaveToPath(path));
                Assert.True(File.Exists(path));
                // No default folder is set, so the short name is the whole path.
                Assert.Equal(path, vm.ShortFileName);

                Directory.CreateDirectory(Path.Combine(dir.Path, "old.CTS"));
                // The folder name "old.CTS" and the doubled ".CTS" collapse to a single final
                // extension, giving run.CTS.
                Assert.True(vm.SaveToPath(Path.Combine(dir.Path, "old.CTS", "run.CTS.CTS")));
                Assert.Equal(Path.Combine(dir.Path, "old.CTS", "run.CTS"), vm.FileName);
            }
        }

        [Fact]
        public void FailedLoadEndsTheLoad()
        {
            using (var dir = new TestDirectory())
            {
                var vm = new SampleFileViewModel("Sample");
                Assert.False(vm.LoadFromPath(Path.Combine(dir.Path, "none.Sample")));
                // A failed load must not leave the view model stuck in its loading state.
                Assert.False(vm.IsFileLoading);
            }
        }
    }
}
