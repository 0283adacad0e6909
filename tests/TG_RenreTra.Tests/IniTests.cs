/*
 * Exercises clsIni against a real temporary file. Lookup ignores the case of section and key
 * names, a ';' comment is cut from the value, and the optional size argument caps the length; a
 * missing key, section or file gives the default. The test then checks the exact file text after a
 * batch of writes and after deletes.
 */
using System.IO;
using Xunit;

namespace TG_RenreTra.Tests
{
    /// <summary>clsIni on a real file, through the kernel32 stand-in.</summary>
    public class IniTests
    {
        [Fact]
        public void ReadWriteDeleteThroughProfileCalls()
        {
            string fn = Path.GetTempFileName();
            File.WriteAllText(fn, "[TgFiles]\r\nTgPath = C:\\TG\\Files ; data folder\r\n\r\n[Poll]\r\nPollMode=0\r\n");
            var ini = new clsIni(fn);
            Assert.Equal("C:\\TG\\Files", ini.ReadStr("tgfiles", "TGPATH"));
            // With false as the fifth argument the text after ';' is kept, so the trailing comment
            // becomes part of the value.
            Assert.Equal("C:\\TG\\Files ; data folder", ini.ReadStr("TgFiles", "TgPath", null, 255, false));
            // A size of 4 returns only the first four characters, "C:\T".
            Assert.Equal("C:\\T", ini.ReadStr("TgFiles", "TgPath", null, 4));
            Assert.Equal("dflt", ini.ReadStr("TgFiles", "Missing", "dflt"));
            Assert.Equal("dflt", ini.ReadStr("Missing", "TgPath", "dflt"));
            Assert.Equal("dflt", new clsIni(fn + ".none").ReadStr("Poll", "PollMode", "dflt"));

            ini.WriteStr("TgFiles", "Added", "a b");
            ini.WriteStr("Poll", "pollmode", "1");
            ini.WriteStr("New", "Key", "v");
            Assert.Equal("a b", ini.ReadStr("TgFiles", "Added"));
            Assert.Equal("1", ini.ReadStr("Poll", "PollMode"));
            Assert.Equal("v", ini.ReadStr("New", "Key"));
            // A new key goes at the end of its section, before the blank line. The existing
            // PollMode line is rewritten in place under the caller's spelling "pollmode", and
            // [New] is added at the end. Each written value follows "= ".
            Assert.Equal("[TgFiles]|TgPath = C:\\TG\\Files ; data folder|Added= a b||[Poll]|pollmode= 1|[New]|Key= v|",
                File.ReadAllText(fn).Replace("\r\n", "|"));

            // Writing null removes the key line rather than leaving an empty value.
            ini.WriteStr("TgFiles", "Added", null);
            ini.DeleteSection("Poll");
            Assert.Equal("gone", ini.ReadStr("TgFiles", "Added", "gone"));
            Assert.Equal("gone", ini.ReadStr("Poll", "PollMode", "gone"));
            Assert.Equal("[TgFiles]|TgPath = C:\\TG\\Files ; data folder||[New]|Key= v|", File.ReadAllText(fn).Replace("\r\n", "|"));
            File.Delete(fn);
        }
    }
}
