/*
 * Describes a project folder by reading its ProjectInfo.ini as UTF-16: the title and comment come
 * from the [parameter] section, and a space-separated Version value is split into controller type,
 * major part and minor part. CreateProjectInfo returns null when the folder or the ini file is
 * missing, or when the version has fewer than three parts.
 */
using System;
using System.Text;
using System.IO;

public class ProjectInfo : IFileVerInfo
{
	public static ProjectInfo CreateProjectInfo(string path)
	{
		if ( ! IsProject( path ) )
		{
			return null;
		}

		try
		{
			return new ProjectInfo( path );
		}
		catch
		{
			return null;
		}
	}

	private string m_controllerType	 = "";
	private string m_majorVersion	 = "";
	private string m_minorVersion	 = "";
	private string m_title			 = "";
	private string m_comment		 = "";
	private string m_path			 = "";

	// Projectフォルダのフルパスで初期化。
	private ProjectInfo(string path)
    {
		this.m_path = path;
		IniFile file = new IniFile( System.IO.Path.Combine( path, "ProjectInfo.ini" ), Encoding.Unicode );

		this.m_title = file.GetString( "parameter", "ProjectName", "" );
		this.m_comment = file.GetString( "parameter", "Comment", "" );

		// バージョンは「種別 メジャーバージョン マイナーバージョン」の様に空白区切りの表記になっている。
		string[] ver = file.GetString( "parameter", "Version", "" ).Split( ' ' );

		// Fewer than three tokens, including an empty or missing Version, raises an exception that
		// CreateProjectInfo turns into null.
		if ( ver.Length >= 3 )
		{
			this.m_controllerType = ver[ 0 ];

			// Every token between the first and the last is rejoined with single spaces, so 'A B C
			// D' gives type 'A', major 'B C' and minor 'D'.
			for ( int i = 1; i < ( ver.Length - 1 ); ++i )
			{
				this.m_majorVersion += ver[ i ] + " ";
			}
			this.m_majorVersion = this.m_majorVersion.TrimEnd();

			this.m_minorVersion = ver[ ver.Length - 1 ];
		}
		else
		{
			throw new Exception( "Invalid version format" );
		}
	}

	public static bool IsProject(string path)
	{
		if ( !Directory.Exists( path ) )
			return false;

		return File.Exists( System.IO.Path.Combine( path, "ProjectInfo.ini" ) );
	}

	// コントローラー種別を取得する。
	public string ControllerType
	{
		get { return m_controllerType; }
	}
	
	// メジャーバージョンを取得する。
	public string MajorVersion
	{
		get { return m_majorVersion; }
	}

	// マイナーバージョンを取得する。
	public string MinorVersion
	{
		get { return m_minorVersion; }
	}
	
	// 全てのバージョン情報の取得する。
	public string Version
	{
		get { return m_controllerType + " " + m_majorVersion + " " + m_minorVersion; }
	}

	// 互換検索用の文字列を取得する。
	public string CompatibilityIdent
	{
		get { return m_controllerType + " " + m_majorVersion; }
	}

	// タイトルを取得する。
	public string Title
	{
		get { return m_title; }
	}
	
	// コメントを取得する。
	public string Comment
	{
		get { return m_comment; }
	}
	
	// プロジェクトフォルダのフルパスを取得する。
	public string Path
	{
		get { return this.m_path; }
	}
}
