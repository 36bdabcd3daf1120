/*
 * Holds plain mutable settings for script generation. Each property reads or writes one backing
 * field with no validation, and the attributes hide the fields in the debugger and skip the
 * accessors when stepping.
 */
using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Scripter
{
  public sealed class ScripterOptions
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool m_autoDelimiters = true;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string m_delimiter = DefaultDelimiter;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool m_printDefaults;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private CommentPrintTypes m_commentPrintType;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool m_useCompiledTemplates;
    /// <summary>
    /// Being const, the value is copied into calling assemblies at compile time, so changing it
    /// means rebuilding them.
    /// </summary>
    public const string DefaultDelimiter = "GO";

    public bool AutoDelimiters
    {
      [DebuggerStepThrough]
      get
      {
        return this.m_autoDelimiters;
      }
      [DebuggerStepThrough]
      set
      {
        this.m_autoDelimiters = value;
      }
    }

    public bool PrintDefaults
    {
      [DebuggerStepThrough]
      get
      {
        return this.m_printDefaults;
      }
      [DebuggerStepThrough]
      set
      {
        this.m_printDefaults = value;
      }
    }

    public CommentPrintTypes CommentPrintType
    {
      [DebuggerStepThrough]
      get
      {
        return this.m_commentPrintType;
      }
      [DebuggerStepThrough]
      set
      {
        this.m_commentPrintType = value;
      }
    }

    public string Delimiter
    {
      [DebuggerStepThrough]
      get
      {
        return this.m_delimiter;
      }
      [DebuggerStepThrough]
      set
      {
        this.m_delimiter = value;
      }
    }

    public bool UseCompiledTemplates
    {
      [DebuggerStepThrough]
      get
      {
        return this.m_useCompiledTemplates;
      }
      [DebuggerStepThrough]
      set
      {
        this.m_useCompiledTemplates = value;
      }
    }
  }
}
