/*
 * Mirrors Java sources between two copies of a Gdx wrapper project under the current folder, an
 * AIDE tree and an Android Studio tree, in the direction Main picks. Each copy method lists the
 * files below the source side's "com" folder through DirSearch. If that list is not empty, it
 * deletes the target's whole src folder, then rebuilds each file's relative path under the target.
 * Ordinary files are copied across; the entry class file is replaced by text generated from
 * coreJavaFile, named for the target side. Paths are joined with backslashes, which fits a Windows
 * layout.
 */
using System;
using System.Collections.Generic;
using System.IO;
namespace AndroidConversionExecutable
{
    class Program
    {
        #region Declarations
        /// <summary>
        /// Java entry class template; the marker &lt;{[className]}&gt; is replaced with the target
        /// side's class name before the text is written.
        /// </summary>
        public static String coreJavaFile = "package com.velvilin.gdxwrapper;\n\nimport com.badlogic.gdx.ApplicationAdapter;\nimport com.velvilin.GameLib.AppCore;\nimport com.velvilin.Gallery.IntroMenuMode;\n\npublic class <{[className]}> extends ApplicationAdapter\n{\nAppCore appCore = new AppCore(true);\n\n@Override\npublic void create() { appCore.create(new IntroMenuMode()); }\n\n@Override\npublic void render() { appCore.render(); }\n\n@Override\npublic void dispose() { appCore.dispose(); }\n\n@Override\npublic void resize(int width, int height) { }\n\n@Override\npublic void pause() { }\n\n@Override\npublic void resume() { }\n\n}";

      /// <summary>
      /// Walks subfolders depth first, adding each folder's own files before those of its children.
      /// Files lying directly in sDir are never listed, because only the folders returned by
      /// GetDirectories have their files read. The nested flag marks recursive calls.
      /// </summary>
      private static List<string> DirSearch(string sDir, bool nested = false)
      {
        List<string> files = new List<string>();
        try
        {

          foreach (string d in Directory.GetDirectories(sDir))
          {
            foreach (string f in Directory.GetFiles(d))
            {
              files.Add(f);
            }
            files.AddRange(DirSearch(d, true));
          }

        }
        catch (System.Exception excpt)
        {
          // A failure at any depth goes up to the first call, which then returns no file, so a
          // partly read tree is never taken for the whole.
          if (nested)
            throw;
          Console.WriteLine(excpt.Message + "\n press any key to continue");
          Console.ReadKey();
          files.Clear();
        }

        return files;


      }
      public static List<string> getStudioFiles()
      {
        // The walk starts at the com folder, so only files inside package folders below it are
        // mirrored.
        return DirSearch(Directory.GetCurrentDirectory() + "\\GdxWrapper\\AndroidStudio\\GdxWrapper\\core\\src\\com"); 

      }
      public static List<string> getAIDEFiles()
      {
        return DirSearch(Directory.GetCurrentDirectory() + "\\GdxWrapper\\AIDE\\GdxWrapper\\gdx-game\\src\\com");
      }
      public static void copyAIDEtoSTUDIO()
      {
        List<string> files = getAIDEFiles();
        // The target is deleted only when the listing found files, so an empty or failed read
        // leaves the target as it was.
        if(files.Count>0)
          if (Directory.Exists(Directory.GetCurrentDirectory() + "\\GdxWrapper\\AndroidStudio\\GdxWrapper\\core\\src\\"))
            Directory.Delete(Directory.GetCurrentDirectory() + "\\GdxWrapper\\AndroidStudio\\GdxWrapper\\core\\src\\",true);
        foreach (String file in files)
        {
          // Text after the first "src" below the current folder plus its following backslash, e.g.
          // "...\gdx-game\src\com\a\B.java" gives "com\a\B.java"; a later folder containing "src"
          // in its name stays in that text.
          String fileBase = file.Substring(file.IndexOf("src", Directory.GetCurrentDirectory().Length) + 4);

          String newCorrectPath = Directory.GetCurrentDirectory() + "\\GdxWrapper\\AndroidStudio\\GdxWrapper\\core\\src\\" + fileBase;
          // Keeps the folder part with its trailing separator, e.g. "...\core\src\com\a\" for
          // "...\core\src\com\a\B.java", so the folder exists before the write.
          String newCorrectPath2 = newCorrectPath.Substring(0, newCorrectPath.LastIndexOf(Path.DirectorySeparatorChar) + 1);
          Directory.CreateDirectory(newCorrectPath2);
          if (!file.EndsWith("MyGdxGame.java"))
          {
            File.Copy(file, newCorrectPath, true);
          }
          else
          {
            // MyGdxGame.java is not copied; a GdxWrapperCore.java is generated in the same folder.
            // The writer appends, and it starts from an empty file because the target src was
            // deleted beforehand.
            using (StreamWriter sw = new StreamWriter(newCorrectPath.Substring(0, newCorrectPath.LastIndexOf(Path.DirectorySeparatorChar)) + "\\GdxWrapperCore.java", true))
            {
              sw.Write(coreJavaFile.Replace("<{[className]}>", "GdxWrapperCore"));
            }
          }

        }

      }
      public static void copySTUDIOtoAIDE()
      {
        List<string> files = getStudioFiles();
        if (files.Count > 0)
          if (Directory.Exists(Directory.GetCurrentDirectory() + "\\GdxWrapper\\AIDE\\GdxWrapper\\gdx-game\\src\\"))
            Directory.Delete(Directory.GetCurrentDirectory() + "\\GdxWrapper\\AIDE\\GdxWrapper\\gdx-game\\src\\", true);
        foreach (String file in files)
        {
          // Relative paths are cut the same way as in the AIDE to Studio direction.
          String fileBase = file.Substring(file.IndexOf("src", Directory.GetCurrentDirectory().Length) + 4);
          String newCorrectPath = Directory.GetCurrentDirectory() + "\\GdxWrapper\\AIDE\\GdxWrapper\\gdx-game\\src\\" + fileBase;
          String newCorrectPath2 = newCorrectPath.Substring(0, newCorrectPath.LastIndexOf(Path.DirectorySeparatorChar) + 1);
          Directory.CreateDirectory(newCorrectPath2);
          // This is the reverse swap: GdxWrapperCore.java becomes a generated MyGdxGame.java, so
          // each side keeps its own entry class name across round trips.
          if (!file.EndsWith("GdxWrapperCore.java"))
          {
            File.Copy(file, newCorrectPath, true);
          }
          else
          {
            using (StreamWriter sw = new StreamWriter(newCorrectPath.Substring(0, newCorrectPath.LastIndexOf(Path.DirectorySeparatorChar)) + "\\MyGdxGame.java", true))
            {
              sw.Write(coreJavaFile.Replace("<{[className]}>", "MyGdxGame"));
            }
          }

        }

      }
      #endregion
      static void Main(string[] args)
    {
      // With the argument STUDIOtoAIDE the mirror runs, Studio back to AIDE; else AIDE to Studio.
      if (args.Length > 0 && args[0] == "STUDIOtoAIDE")
        copySTUDIOtoAIDE();
      else
        copyAIDEtoSTUDIO();
    }
  }
}
