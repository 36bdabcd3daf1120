/*
 * Maps a TextEncoding choice to an Encoding. UTF8 writes a byte order mark while UTF8WithoutBOM
 * doesn't.
 */
using System.Text;

namespace Quest.Schema.Common.Interfaces.Scripting
{
  public static class TextEncodingExtensions
  {
    public static Encoding ToEncoding(this TextEncoding value)
    {
      switch (value)
      {
        case TextEncoding.ASCII :
        {
          return Encoding.ASCII;
	    }
        case TextEncoding.UTF8 :
        {
          return Encoding.UTF8;
	    }
        case TextEncoding.UTF8WithoutBOM:
        {
          return new UTF8Encoding(false);
	    }
        case TextEncoding.USC2BigEndian:
        {
          return Encoding.BigEndianUnicode;
	    }
        case TextEncoding.USC2LittleEndian:
        {
          return Encoding.Unicode;
	    }
        case TextEncoding.ANSI_WithCurrentLocale:
        {
          return Encoding.Default;
	    }
      }
      // Any value not listed, including an undefined cast value, gets the same Encoding.Default as
      // ANSI_WithCurrentLocale.
      return Encoding.Default;
    }
  }
}
