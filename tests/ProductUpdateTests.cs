/*
 * Checks ProductUpdaterUpgrader's pass over real files: a copy of the upgrader's own assembly,
 * staged beside it with the .pu.upgrade suffix, must end up in the parent folder under the name
 * without the suffix, with the staged file gone. A second staging of the same file must be deleted
 * without overwriting the installed copy. The test detects an overwrite by the installed file's
 * write time, which it backdates first.
 */
using System.IO;
using System.Reflection;
using CMS.Product.Updater.Upgrade;
using Xunit;

namespace Program.Tests
{
    // 091/030: the product update program swaps staged "*.pu.upgrade" files beside the upgrader into the folder above.
    public class ProductUpdateTests
    {
        [Fact]
        public void StagedFileReplacesTheOneAboveAndAMatchingVersionIsDropped()
        {
            var upgrader = typeof(ProductUpdaterUpgrader).Assembly.Location;
            var here = Path.GetDirectoryName(upgrader);
            var staged = Path.Combine(here, "UpgradeProbe.dll.pu.upgrade");
            var installed = Path.Combine(Path.GetDirectoryName(here), "UpgradeProbe.dll");
            try
            {
                File.Copy(upgrader, staged, true);
                Assert.True(ProductUpdaterUpgrader.Instance.UpgradeRequired());
                ProductUpdaterUpgrader.Instance.Upgrade();
                Assert.True(File.Exists(installed));
                Assert.False(File.Exists(staged));

                // The same version staged again is not copied but deleted.
                File.Copy(upgrader, staged, true);
                // Backdating makes any copy visible, because an overwrite would give the installed
                // file a new write time and change the year checked below.
                File.SetLastWriteTimeUtc(installed, new System.DateTime(2000, 1, 1));
                ProductUpdaterUpgrader.Instance.Upgrade();
                Assert.False(File.Exists(staged));
                Assert.Equal(2000, File.GetLastWriteTimeUtc(installed).Year);
            }
            finally
            {
                // Cleanup runs even after a failed assertion, so a later run starts with neither
                // the staged nor the installed file present.
                File.Delete(staged);
                File.Delete(installed);
            }
        }
    }
}
