// Stand-in for Java.Lang in Mono.Android: Runtime.Exec starts a program found on PATH, as Java does.
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;

namespace Java.Lang
{
  public class Class
  {
    public string Name { get; }

    public Class(string name) { Name = name; }
  }

  public class Exception : System.Exception
  {
    public Class Class { get; }

    public Exception(string className, string message) : base(message) { Class = new Class(className); }
  }

  public class Runtime
  {
    static readonly Runtime Current = new Runtime();

    public static Runtime GetRuntime() => Current;

    /// <summary>Starts the command with its standard streams as pipes; the caller owns the process.</summary>
    public Process Exec(string command)
    {
      var words = command.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
      var start = new ProcessStartInfo(words[0], words.Skip(1))
      {
        UseShellExecute = false,
        RedirectStandardInput = true,
        RedirectStandardOutput = true,
        RedirectStandardError = true
      };
      try
      {
        return new Process(System.Diagnostics.Process.Start(start));
      }
      catch (Win32Exception e)
      {
        throw new Exception("java.io.IOException", "Cannot run program \"" + words[0] + "\": " + e.Message);
      }
    }
  }

  /// <summary>A started program, as java.lang.Process.</summary>
  public class Process
  {
    readonly System.Diagnostics.Process process;

    public Process(System.Diagnostics.Process process) { this.process = process; }

    /// <summary>Ends the program, when it still runs, and closes its streams.</summary>
    public void Destroy()
    {
      process.Kill();
      process.Dispose();
    }
  }
}
