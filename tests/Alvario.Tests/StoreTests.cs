/*
 * Round-trips both per-user stores: a binary settings file under application data, and registry
 * flags that ResetStoreValue wipes. Both tests touch the real user profile.
 */
using System;
using System.IO;
using Alvario.Common;
using Alvario.Infrastructure.WindowsHelper;
using Alvario.Modules.DebugMode;
using Xunit;

namespace Alvario.Tests
{
    public class StoreTests
    {
        [Fact]
        public void SettingsFileIsMissingUntilWrittenThenReadsBack()
        {
            // A fresh GUID name keeps the file absent at the start and separate from any other
            // run.
            var fileName = "debug-test-" + Guid.NewGuid().ToString("N");
            Assert.Throws<FileNotFoundException>(() => BinaryFile.Instance.ReadFromBinaryFile<DebugSettings>(fileName));

            // With append false the file opens with FileMode.Create, so any older content is
            // replaced.
            BinaryFile.Instance.WriteToBinaryFile(fileName, new DebugSettings { GaCode = "UA-1", IsFakeClean = true }, false);
            var read = BinaryFile.Instance.ReadFromBinaryFile<DebugSettings>(fileName);
            // The file is deleted before the asserts, so a failing assert still leaves no file; a
            // read that throws never reaches this line.
            File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Alvario", fileName));

            Assert.Equal("UA-1", read.GaCode);
            Assert.True(read.IsFakeClean);
            // IsCrashMe was never set, so the deserialized object keeps the bool default, false.
            Assert.False(read.IsCrashMe);
        }

        [Fact]
        public void TutorialFlagReadsBackUntilTheStoreIsReset()
        {
            Assert.True(RegistryHelper.SetDataValue(Constants.RegKey.AutorunTutorial, true));
            Assert.True(RegistryHelper.CheckTutorialBoolValue(Constants.RegKey.AutorunTutorial));

            // Deletes the whole key, so every flag under it is gone, not only this one.
            new HideDebugModeOperation().ResetStoreValue();

            Assert.False(RegistryHelper.CheckTutorialBoolValue(Constants.RegKey.AutorunTutorial));
        }
    }
}
