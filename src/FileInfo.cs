/*
 * Reads version identity from a data file by parsing its first framed block and checking a 16-byte
 * ASCII identifier against a pattern. When the block is large enough, it also reads three fixed
 * 64-byte UTF-16 fields for controller type, major version and minor version. CreateFileInfo is
 * the entry point: any failure in the private constructor, including a missing file or a bad
 * identifier, comes back as null. Title and Comment are always empty.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;

public class FileInfo : IFileVerInfo
{
	public static FileInfo CreateFileInfo(string path)
	{
		try
		{
			return new FileInfo(path);
		}
		catch
		{
			return null;
		}
	}

	private string m_controllerType	 = "";
	private string m_majorVersion	 = "";
	private string m_minorVersion	 = "";
	private string m_path			 = "";

	private FileInfo(string path)
	{
		this.m_path = path;

		if ( !File.Exists( path ) )
		{
			throw new Exception( "File not found" );
		}

		using ( FileStream fs = new FileStream( path, FileMode.Open, FileAccess.Read ) )
		{
			try
			{
				// 先頭のデータブロックを読み込む
				DataBlock data = new DataBlock( fs );

				using ( BinaryReader br = new BinaryReader( new MemoryStream( data.Data ) ) )
				{
					// ヘッダー部を取得する
					byte[] ident = br.ReadBytes(16);

					// データ種別チェック
					if ( !Regex.IsMatch( Encoding.ASCII.GetString( ident ).Trim('\0'), @"FZ-...\.###" ) )
					{
						throw new Exception( "Invalid identifier" );
					}

					// 旧version情報が無いファイルもあるためチェック処理を入れる
					if ( 208 <= data.HeaderSize )
					{
						// [0] - [63] コントローラー種別
						this.m_controllerType = Encoding.Unicode.GetString( br.ReadBytes( 64 ) ).Trim( '\0' );

						// [64] - [127] コントローラーメジャーバージョン
						this.m_majorVersion = Encoding.Unicode.GetString( br.ReadBytes( 64 ) ).Trim( '\0' );

						// [128] - [191] コントローラーマイナーバージョン
						this.m_minorVersion = Encoding.Unicode.GetString( br.ReadBytes( 64 ) ).Trim( '\0' );
					}
				}
			}
			catch
			{
				// Any read or format failure above is rethrown as one generic exception, which
				// CreateFileInfo turns into null.
				throw new Exception( "Failed to read file info" );
			}
		}
	}

	public string ControllerType
	{
		get { return this.m_controllerType; }
	}
	
	public string MajorVersion
	{
		get { return this.m_majorVersion; }
	}

	public string MinorVersion
	{
		get { return this.m_minorVersion; }
	}
	
	public string Version
	{
		get { return $"{this.m_controllerType} {this.m_majorVersion} {this.m_minorVersion}"; }
	}

	public string CompatibilityIdent
	{
		get { return $"{this.m_controllerType} {this.m_majorVersion}"; }
	}

	public string Title
	{
		get { return ""; }
	}
	
	public string Comment
	{
		get { return ""; }
	}
	
	public string Path
	{
		get { return this.m_path; }
	}

}
