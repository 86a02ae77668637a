/*
 * Keeps an INI-style file in memory as a dictionary of sections, each a dictionary from key to
 * value, loaded once by the constructor and written back only when Flush is called. Typed getters
 * parse the stored string and fall back to the caller's default, and setters store strings,
 * creating sections on demand. Flush rewrites the whole file through native Win32 calls with
 * write-through, emitting the encoding's preamble and then each section and its keys in dictionary
 * enumeration order, with CRLF line endings. Comments and unrecognised lines in the source file
 * are not kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using System.Text.RegularExpressions;

public class IniFile
{
	public IniFile(string filePath, Encoding encode=null)
	{
		this.m_encode = encode ?? Encoding.UTF8; // デフォルトはUTF8
		this.m_filePath = filePath;

		// The table must exist before Read fills it; a missing or unreadable file leaves it empty,
		// because Read swallows the exception and its result is ignored here.
		this.m_hash = new Dictionary<string, Dictionary<string, string>>();

		// INIファイル読込
		this.Read();
	}

	// パラメータ取得（INT型）
	public int GetInt(string section, string key, int defaultValue)
	{
		try {
			// The default is passed on as text, so a missing key parses back to defaultValue; a
			// present but non-numeric or out-of-range value makes int.Parse throw and also yields
			// defaultValue.
			return int.Parse( GetString( section, key, defaultValue.ToString() ) );
		} catch {
			return defaultValue;
		}
	}

	// パラメータ設定（INT型）
	public void SetInt(string section, string key, int value)
	{
		SetString(section, key, value.ToString());
	}

	// パラメータ取得（DOUBLE型）
	public double GetDouble(string section, string key, double defaultValue)
	{
		try {
			// Parsing here and formatting in SetDouble both use the current culture, so values
			// round-trip when they are written and read under the same culture settings.
			return double.Parse( GetString( section, key, defaultValue.ToString() ) );
		} catch {
			return defaultValue;
		}
	}

	// パラメータ設定（DOUBLE型）
	public void SetDouble(string section, string key, double value)
	{
		SetString(section, key, value.ToString());
	}

	// パラメータ取得（STRING型）
	public string GetString(string section, string key, string defaultValue)
	{
		// Section and key names match case-sensitively under the default dictionary comparer; a
		// missing section or key returns defaultValue unchanged, even when it is null.
		if ( this.m_hash.ContainsKey( section ) && this.m_hash[ section ].ContainsKey( key ) ) {
			return this.m_hash[ section ][ key ];
		}

		return defaultValue;
	}

	// パラメータ設定（STRING型）
	public void SetString(string section, string key, string value)
	{
		// Setting a key in an unknown section creates that section, so it appears in the next
		// Flush even if it holds only this one key.
		if ( ! this.m_hash.ContainsKey( section ) ) {
			this.m_hash[ section ] = new Dictionary<string, string>();
		}

		this.m_hash[ section ][ key ] = value;
	}

	public string[] GetKeys(string section)
	{
		if ( this.m_hash.ContainsKey( section ) ) {
			// Returns a copy of the key names, so callers may set values while iterating the
			// result.
			List<string> keys = new List<string>( this.m_hash[ section ].Keys );
			return keys.ToArray();
		}
		return new string[0];
	}

	// セクション一覧取得
	public string[] GetSections()
	{
		List<string> sections = new List<string>( this.m_hash.Keys );
		return sections.ToArray();
	}

	// INIファイル保存
	public bool Flush()
	{
		// Returns true only when every step completes without an exception; a failed open returns
		// false early, and the finally block still runs.
		bool ret = true;
		IntPtr handle = IntPtr.Zero;

		try {
			// Access 2u is FILE_WRITE_DATA with no sharing. FileMode.Create truncates an existing
			// file. The write-through flag makes each write reach the disk before returning.
			handle = CreateFile( this.m_filePath, 2u, 0, IntPtr.Zero, FileMode.Create, FILE_FLAG_WRITE_THROUGH, IntPtr.Zero );
			if ( handle == INVALID_HANDLE_VALUE ) {
				// Locked, read-only or an unreachable folder: nothing is written.
				return false;
			}

			byte[] buffer;
			uint   wrote = 0;

			// プリアンブル出力
			buffer = this.m_encode.GetPreamble();
			// Both Encoding.Unicode and Encoding.UTF8 return a byte-order mark here, so it is
			// written once at the very start of the file.
			if ( ( buffer != null ) && ( buffer.Length > 0 ) ) {
				WriteFile( handle, buffer, ( uint )buffer.Length, ref wrote, IntPtr.Zero );
			}

			foreach ( KeyValuePair<string, Dictionary<string, string>> section in this.m_hash ) {
				string	 line;

				// セクション名出力
				line   = "[" + section.Key + "]\r\n";
				// Each line is encoded on its own without a preamble; keys read before any header
				// belong to the empty-string section, which is written out as a bare [] line.
				buffer = this.m_encode.GetBytes( line );
				WriteFile( handle, buffer, ( uint )buffer.Length, ref wrote, IntPtr.Zero );

				foreach ( KeyValuePair<string, string> key in section.Value ) {
					// キー名＋値出力
					line   = key.Key + "=" + key.Value + "\r\n";
					buffer = this.m_encode.GetBytes( line );
					WriteFile( handle, buffer, ( uint )buffer.Length, ref wrote, IntPtr.Zero );
				}
			}
		} catch {
			ret = false;
		} finally {
			// IntPtr.Zero means an exception occurred before CreateFile returned, so only a handle
			// that really opened is closed.
			if ( ( handle != IntPtr.Zero ) && ( handle != INVALID_HANDLE_VALUE ) ) {
				CloseHandle( handle );
			}
		}

		return ret;
	}

	// INIファイル読込
	private bool Read()
	{
		bool ret = true;

		// 現在のセクション
		string section = "";

		try {
			// StreamReader prefers a byte-order mark found in the file over m_encode, so a
			// BOM-marked file decodes correctly whichever encoding was passed.
			using ( StreamReader sr = new StreamReader( this.m_filePath, this.m_encode ) ) {
				while ( ! sr.EndOfStream ) {
					string line = sr.ReadLine();

					if ( string.IsNullOrWhiteSpace(line) ) {
						// 空行をスキップ
						continue;
					}

					// A repeated header replaces the earlier dictionary for that name, discarding
					// any keys read under it before; lines before the first header go into the
					// section named by the empty string.
					if ( IsSectionLine(line) ) {
						// セクション名を取得
						section = GetSectionName(line);
						// セクションハッシュ作成
						this.m_hash[ section ] = new Dictionary<string, string>();
					} else if ( IsKeyLine(line) ) {
						// キー名と値を取得
						KeyValue kv = GetKeyValue(line);
						// キーに値を代入
						this.SetString( section, kv.keyName, kv.valueString );
					}
				}
			}
		} catch {
			ret = false;
		}

		return ret;
	}

	// セクション判定
	private bool IsSectionLine(string line)
	{
		// The brackets must span the whole line, so leading or trailing whitespace makes a header
		// fail this test, and the line is then ignored.
		return Regex.IsMatch(line, @"^\[.+\]$");
	}

	// セクション名取得
	private string GetSectionName(string line)
	{
		return Regex.Replace(line, @"^\[|\]$", "");
	}

	// キーと値の判定
	private bool IsKeyLine(string line)
	{
		// Needs at least one character on each side of an '=', so lines such as 'a=' or '=b' are
		// skipped.
		return Regex.IsMatch(line, @"^.+?=.+$");
	}

	// キーと値の取得
	private KeyValue GetKeyValue(string line)
	{
		// Splits at the first '=' only, so 'path=a=b' gives key 'path' and value 'a=b'; both parts
		// are then trimmed.
		string[] keyValue = line.Split( new char[] {'='}, 2 );
		KeyValue ret;

		ret.keyName     = keyValue[ 0 ].Trim();
		ret.valueString = ( keyValue.Length > 1 ) ? keyValue[ 1 ].Trim() : "";

		return ret;
	}

	// ファイル書き込み
	private static bool WriteFile(IntPtr hFile, byte[] lpBuffer, uint nNumberOfBytesToWrite, ref uint lpNumberOfBytesWritten, IntPtr lpOverlapped)
	{
		return WriteFileXP( hFile, lpBuffer, nNumberOfBytesToWrite, ref lpNumberOfBytesWritten, lpOverlapped );
	}

	// ファイルオープン
	private static IntPtr CreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode, IntPtr lpSecurityAttributes, FileMode dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile)
	{
		return CreateFileXP( lpFileName, dwDesiredAccess, dwShareMode, lpSecurityAttributes, dwCreationDisposition, dwFlagsAndAttributes, hTemplateFile );
	}

	// ファイルクローズ
	private static bool CloseHandle(IntPtr hObject)
	{
		return CloseHandleXP( hObject );
	}

	[DllImport( "kernel32.dll", EntryPoint = "WriteFile" )]
	static extern private bool WriteFileXP(IntPtr hFile, byte[] lpBuffer, uint nNumberOfBytesToWrite, ref uint lpNumberOfBytesWritten, IntPtr lpOverlapped);

	/// <summary>
	/// FileMode is passed straight through as the creation disposition; its Create value, 2, equals
	/// the Win32 CREATE_ALWAYS code.
	/// </summary>
	[DllImport( "kernel32.dll", EntryPoint = "CreateFile", CharSet = CharSet.Auto )]
	static extern private IntPtr CreateFileXP(string lpFileName, uint dwDesiredAccess, uint dwShareMode, IntPtr lpSecurityAttributes, FileMode dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

	[DllImport( "kernel32.dll", EntryPoint = "CloseHandle" )]
	static extern private bool CloseHandleXP(IntPtr hObject);

	private struct KeyValue
	{
		public string keyName;
		public string valueString;
	}

	private Encoding							 m_encode;
	private string							 m_filePath;
	private Dictionary<string, Dictionary<string, string>> m_hash;
	private const uint						 FILE_FLAG_WRITE_THROUGH = 0x80000000;
	/// <summary>
	/// This is the value CreateFile returns on failure, and Flush compares against it both after
	/// opening and before closing.
	/// </summary>
	private static readonly IntPtr			 INVALID_HANDLE_VALUE = new IntPtr( -1 );
}
