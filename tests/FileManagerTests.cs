/*
 * Tests FileManager's file jobs in fresh temp folders: WriteFiles and ReadFiles with and without
 * the SPHINXDB mode for text and bytes, listing by extension and prefix, backup, rename, delete
 * and locking. Operations return 0 on success and a negative code on failure, with the reason in
 * LastErrorMessage.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using RENSANEX.Database.Management;

namespace RENSANEX.Tests
{
    public class FileManagerTests
    {
        static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "rensanex_fm_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void SphinxDb_EncryptsTextAndBinaryFiles()
        {
            string dir = NewDir();
            string file = Path.Combine(dir, "secret.txt");
            FileManager fm = new FileManager();
            string text = "계좌 1234-5678 잔액";
            // Mode "E" encrypts on write and "D" decrypts on read; the mode name matches in upper
            // or lower case, and both Korean text and arbitrary bytes round-trip.
            Assert.Equal(0, fm.WriteFiles(file, text, "SPHINXDB", "E"));
            Assert.DoesNotContain("1234", File.ReadAllText(file));
            string back;
            Assert.Equal(0, fm.ReadFiles(file, "sphinxdb", "D", out back));
            Assert.Equal(text, back);

            byte[] data = { 0, 1, 2, 250, 251, 252, 7 };
            string bin = Path.Combine(dir, "secret.bin");
            Assert.Equal(0, fm.WriteFiles(bin, data, "SPHINXDB", "E"));
            Assert.NotEqual(data, File.ReadAllBytes(bin));
            byte[] plain;
            Assert.Equal(0, fm.ReadFiles(bin, "SPHINXDB", "D", out plain));
            Assert.Equal(data, plain);
        }

        [Fact]
        public void SphinxDb_RefusesTextThatWasNeverEncrypted()
        {
            string file = Path.Combine(NewDir(), "plain.txt");
            File.WriteAllText(file, "just some plain text");
            FileManager fm = new FileManager();
            string back;
            // Decrypting text that was never encrypted gives a negative code, an ERR_-prefixed
            // message and an empty out string.
            Assert.True(fm.ReadFiles(file, "SPHINXDB", "D", out back) < 0);
            Assert.StartsWith("ERR_", fm.LastErrorMessage);
            Assert.Equal("", back);
        }

        [Fact]
        public void PlainFileJobs_ListBackUpRenameAndDelete()
        {
            string dir = NewDir();
            FileManager fm = new FileManager();
            Assert.Equal(0, fm.WriteFiles(Path.Combine(dir, "LOG_1.txt"), "one"));
            Assert.Equal(0, fm.WriteFiles(Path.Combine(dir, "LOG_2.txt"), "two"));
            Assert.Equal(0, fm.WriteFiles(Path.Combine(dir, "DATA.csv"), "three"));
            // GetFiles filters by extension and name prefix, empty filters list all three files,
            // and a missing folder gives null rather than an empty array.
            Assert.Equal(2, fm.GetFiles(dir, "txt", "LOG").Length);
            Assert.Equal(3, fm.GetFiles(dir, "", "").Length);
            Assert.Null(fm.GetFiles(Path.Combine(dir, "none"), "", ""));

            string log1 = Path.Combine(dir, "LOG_1.txt");
            // BackupFiles copies into a BACKUP subfolder beside the file and leaves the original
            // in place; a second backup of the same file returns -2.
            Assert.Equal(0, fm.BackupFiles(log1));
            Assert.True(File.Exists(Path.Combine(dir, "BACKUP", "LOG_1.txt")));
            Assert.Equal(-2, fm.BackupFiles(log1));

            // RenameFiles takes only the new file name, staying in the same folder, and returns -4
            // when that name already exists.
            Assert.Equal(0, fm.RenameFiles(log1, "LOG_9.txt"));
            string text;
            Assert.Equal(0, fm.ReadFiles(Path.Combine(dir, "LOG_9.txt"), out text));
            Assert.Equal("one", text);
            Assert.Equal(-4, fm.RenameFiles(Path.Combine(dir, "LOG_9.txt"), "LOG_2.txt"));

            // DeleteFiles returns -2 for a file already gone and -1 for an empty path.
            Assert.Equal(0, fm.DeleteFiles(Path.Combine(dir, "LOG_9.txt")));
            Assert.Equal(-2, fm.DeleteFiles(Path.Combine(dir, "LOG_9.txt")));
            Assert.Equal(-1, fm.DeleteFiles(""));
        }

        [Fact]
        public void FileLock_RefusesMissingAndUnlockedFiles()
        {
            // Mono's FileStream.Lock needs write access, so locking an existing file for reading
            // fails there; the error paths are the same on both runtimes.
            string dir = NewDir();
            FileManager fm = new FileManager();
            // FileLock gives -1 for an empty path and -2 for a missing file, while FileUnLock on a
            // missing file gives -1.
            Assert.Equal(-1, fm.FileLock(""));
            Assert.Equal(-2, fm.FileLock(Path.Combine(dir, "missing.txt")));
            Assert.Equal(-1, fm.FileUnLock(Path.Combine(dir, "missing.txt")));
            Assert.NotEmpty(fm.LastErrorMessage);
        }
    }
}
