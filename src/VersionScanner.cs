/*
 * Searches a folder tree for every Version.ini and turns each one into a VersionInfo record. Each
 * record holds the folder's full path, the folder's own name, and the Machine, Version and Date
 * values read from the file as UTF-16. An empty, null or missing root yields an empty list, and
 * missing keys become empty strings. VersionInfo.ToString joins the three values and the folder
 * name with spaces.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

//////////////////////////////////////////////////////////////////////////////
// バージョン情報クラス

public class VersionInfo
{
	public string DirectoryName { get; set; }		// フォルダ名
	public string FolderVersion { get; set; }		// Version.iniがあるフォルダの名前
	public string Machine { get; set; }				// Version.iniの[Version]Machine値
	public string Version { get; set; }				// Version.iniの[Version]Version値
	public string Date { get; set; }				// Version.iniの[Version]Date値

	public override string ToString()
	{
		return Machine + " " + Version + " " + Date + " " + FolderVersion;
	}
}

//////////////////////////////////////////////////////////////////////////////
//	クラス名	：バージョン情報クラスのスキャンクラス
//	概要		：指定フォルダから再帰的にVersion.iniからVersionInfo情報を走査するクラス
//////////////////////////////////////////////////////////////////////////////

public class VersionScanner
{
	//////////////////////////////////////////////////////////////////////////
	//	メソッド名	：rootFolderのバージョン情報をスキャンする
	//	概要		：rootFolderから再帰的にVersion.iniを検出し、バージョン情報を走査する
	//////////////////////////////////////////////////////////////////////////
	public static List<VersionInfo> GetVersionInfoList(string rootFolder)
	{
		// Results follow the order Directory.GetFiles reports them in, and an exception from
		// GetFiles, such as one for an inaccessible subfolder, propagates out of this method.
		List<VersionInfo> versionList = new List<VersionInfo>();

		// rootFolderが有効か
		if (string.IsNullOrEmpty(rootFolder) || !Directory.Exists(rootFolder))
		{
			// rootFolderが無効なら空リストで返す
			return versionList;
		}

		// 再帰的にVersion.iniを検索
		foreach (string iniFile in Directory.GetFiles(rootFolder, "Version.ini", SearchOption.AllDirectories))
		{
			// Version.ini読込
			var file = new IniFile( iniFile, Encoding.Unicode );

			string machine = file.GetString( "Version", "Machine", ""); 
			string version = file.GetString( "Version", "Version", "");
			string date	   = file.GetString( "Version", "Date", "");
			// For C:\Sims\V1\Version.ini the folder name is 'V1' and DirectoryName is
			// 'C:\Sims\V1'.
			string folder  = GetVersionFolderName(iniFile);

			// リストに追加
			versionList.Add( 
				new VersionInfo{
					DirectoryName = Path.GetDirectoryName(iniFile),
					FolderVersion = folder,
					Machine = machine,
					Version = version,
					Date = date
				}
			);
		}

		return versionList;
	}

	//ファイルから1つ上のフォルダ名を取得
	private static string GetVersionFolderName(string filePath)
	{
		return Path.GetFileName(Path.GetDirectoryName(filePath));
	}
}
