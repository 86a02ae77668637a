/*
 * Holds the active UI language in static state and serves message text from a UTF-16 INI file
 * named Message_<language>.msg in the LANG folder beside the executable. GetText returns "#ERROR"
 * until SetLanguage has loaded a file, and also for any missing section or key.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Reflection;

public static class MessageManager
{
	public static string[] GetLanguageList()
	{
		// 配置場所取得
		var path = Path.GetDirectoryName( Assembly.GetExecutingAssembly().Location );
		string[] files = Directory.GetFiles( System.IO.Path.Combine( path, "LANG" ), "Message_*.msg");
		List<string> languages = new List<string>();

		foreach( var file in files )
		{
			string filename = Path.GetFileName(file);
			// Strips the 8-character 'Message_' prefix and the 4-character '.msg' extension, so
			// 'Message_English.msg' gives 'English'.
			string language = filename.Substring( 8, filename.Length - ( 8 + 4 ) );

			languages.Add(language);
		}

		return languages.ToArray();
	}

	public static void SetLanguage(string language)
	{
		// 配置場所取得
		var path = Path.GetDirectoryName( Assembly.GetExecutingAssembly().Location );
		s_lang = language;
		s_langFile = new IniFile( System.IO.Path.Combine( path, "LANG\\Message_" + language + ".msg" ), Encoding.Unicode );
		return;
	}

	public static string GetLanguage()
	{
		return s_lang;
	}

	public static string GetText(string section, string keyword)
	{
		string message = "#ERROR";

		if ( s_langFile != null )
		{
			message = s_langFile.GetString( section, keyword, "#ERROR" );
		}

		return message;
	}
	private static IniFile s_langFile = null;
	private static string s_lang = "";
}
