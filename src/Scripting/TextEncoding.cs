namespace Quest.Schema.Common.Interfaces.Scripting
{
	/// <summary>
	/// Encoding a script file is written in (see TextEncodingExtensions.ToEncoding).
	/// </summary>
	public enum TextEncoding
	{
		ASCII = 0,
		UTF8 = 1,
		UTF8WithoutBOM = 2,
		USC2BigEndian = 3,
		USC2LittleEndian = 4,
		ANSI_WithCurrentLocale = 5,
	}
}
