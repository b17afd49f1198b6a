/*
 * Reads and writes files in a Save folder under the current working directory. Each read or write
 * first makes sure the folder exists. Reads return null when the file is missing.
 */
using System.IO;
using System.Text;

public class PlatformIO
{
    /// <summary>
    /// The path is rebuilt on each call, so it follows any change to the working directory.
    /// </summary>
    private static string FileRoot { get { return Directory.GetCurrentDirectory() + "/Save/"; } }

    public static void AssertSaveFolder()
    {
        // The relative "Save" resolves against the current directory, which is the same folder
        // FileRoot points to.
        if (!Directory.Exists("Save"))
        {
            Directory.CreateDirectory("Save");
        }
    }

    public static bool CheckFileExists(string name)
    {
        return File.Exists(FileRoot + name);
    }

    public static byte[] ReadBinary(string filename)
    {
        AssertSaveFolder();
        return CheckFileExists(filename) ? File.ReadAllBytes(FileRoot + filename) : null;
    }

    public static void WriteBinary(string filename, byte[] bytes)
    {
        AssertSaveFolder();
        File.WriteAllBytes(FileRoot + filename, bytes);
    }

    public static string ReadText(string filename)
    {
        AssertSaveFolder();
        // Returns null rather than throwing when the file is missing, so callers must check for
        // null.
        return CheckFileExists(filename) ? File.ReadAllText(FileRoot + filename, Encoding.UTF8) : null;
    }

    public static void WriteText(string filename, string text)
    {
        AssertSaveFolder();
        File.WriteAllText(FileRoot + filename, text, Encoding.UTF8);
    }
}
