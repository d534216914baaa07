/*
 * Tests that Program copies a Java source tree between the AIDE and Android Studio layouts,
 * replacing the target tree and renaming the entry class. Each test runs in a fresh temporary
 * folder that the constructor makes current, so the relative tree paths resolve there. Converts
 * builds a source tree and a stale target file, runs a copy and checks the result, while the last
 * test checks that a failing source leaves the target untouched.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using AndroidConversionExecutable;
using Xunit;

// One class, so that the tests, which each set the current directory, run one at a time.
public class ProgramTests
{
  const String AIDE = "GdxWrapper/AIDE/GdxWrapper/gdx-game/src/";
  const String STUDIO = "GdxWrapper/AndroidStudio/GdxWrapper/core/src/";

  public ProgramTests()
  {
    String dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    Directory.CreateDirectory(dir);
    Directory.SetCurrentDirectory(dir);
  }

  static void Write(String path)
  {
    Directory.CreateDirectory(Path.GetDirectoryName(path));
    // Each file holds its own path as text, so a copied file shows which file it came from.
    File.WriteAllText(path, path);
  }

  // Runs the program as its start does, through Main.
  static void Start(params String[] args)
  {
    // Wrapping args in an object array makes Invoke pass it as Main's one parameter.
    typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
  }

  static void Converts(String from, String to, String entry, String core, Action copy)
  {
    Write(from + "com/demo/A.java");
    Write(from + "com/demo/" + entry + ".java");
    Write(from + "com/demo/Gallery/IntroMenuMode.java");
    Write(to + "com/old/Stale.java");
    copy();
    Assert.False(File.Exists(to + "com/old/Stale.java"));
    Assert.Equal(from + "com/demo/A.java", File.ReadAllText(to + "com/demo/A.java"));
    Assert.True(File.Exists(to + "com/demo/Gallery/IntroMenuMode.java"));
    // The entry class must not keep its old name in the target and is expected to appear as the
    // core class instead.
    Assert.False(File.Exists(to + "com/demo/" + entry + ".java"));
    Assert.Contains("public class " + core + " extends", File.ReadAllText(to + "com/demo/" + core + ".java"));
  }

  [Fact]
  public void AIDEtoSTUDIOReplacesTheTreeAndWritesGdxWrapperCore()
  {
    Converts(AIDE, STUDIO, "MyGdxGame", "GdxWrapperCore", () => Start());
  }

  [Fact]
  public void STUDIOtoAIDEReplacesTheTreeAndWritesMyGdxGame()
  {
    Converts(STUDIO, AIDE, "GdxWrapperCore", "MyGdxGame", () => Start("STUDIOtoAIDE"));
  }

  [DllImport("libc")]
  static extern int mkdir(byte[] path, int mode);

  [Fact]
  public void AnEmptyOrUnreadableSourceLeavesTheTargetAlone()
  {
    Directory.CreateDirectory(AIDE + "com/demo");
    Write(STUDIO + "com/demo/B.java");
    Program.copyAIDEtoSTUDIO();
    Assert.True(File.Exists(STUDIO + "com/demo/B.java"));
    // A.java is found before a folder whose name is no UTF-8, and so cannot be listed.
    Write(AIDE + "com/demo/A.java");
    // 511 is mode 0777, the trailing null ends the C string, and a lone 0xFF byte is not valid
    // UTF-8.
    mkdir(Encoding.GetEncoding("iso-8859-1").GetBytes(AIDE + "com/demo/\u00ff\0"), 511);
    Program.copyAIDEtoSTUDIO();
    Assert.True(File.Exists(STUDIO + "com/demo/B.java"));
  }
}
