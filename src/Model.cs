/*
 * Backs the launcher: on construction it opens the settings INI beside the executable, applies the
 * stored language, and scans the configured simulator folder for installed versions, each a
 * subfolder holding Version.ini. The selected version defaults to the first one found and is
 * replaced by the saved one only when that folder is still installed. The Run methods delegate to
 * the selected SimInfo and return false when nothing is selected. Save writes back only the
 * language and the selected folder, then flushes the file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Reflection;

public class Model
{
	public Model()
	{
		// 配置場所取得
		var path = Path.GetDirectoryName( Assembly.GetExecutingAssembly().Location );

		// 設定読み込む為、フルパス作る
		string settingFile = Path.Combine( path , PATH_SETTING );

		// m_setting must be assigned before Load runs, because Load does nothing while it is null.
		this.m_setting = new IniFile( settingFile, Encoding.Unicode );
		this.Load();
	}

	public void Save()
	{
		// 言語
		m_setting.SetString( "Setting", "Launguage", MessageManager.GetLanguage() );

		// シミュレータバージョン
		string selectedVersion = "";
		// The selection is persisted as its folder path, which Load later matches back against the
		// scanned list.
		if ( this.m_selectedVersion != null )
		{
			selectedVersion = this.m_selectedVersion.DirectoryPath;
		}

		m_setting.SetString( "Simulator", "Version", selectedVersion );
		// Only the two keys set above change; other values loaded from the file, such as Dir and
		// ControllerType, are written back as they were.
		m_setting.Flush();
	}

	public void Load()
	{
		if ( m_setting != null )
		{
			MessageManager.SetLanguage( m_setting.GetString( "Setting", "Launguage", "Japanese" ) );

			this.m_controllerType = m_setting.GetString( "Simulator", "ControllerType", DEF_CONTROLLERTYPE );
			this.m_simulatorDirectory = m_setting.GetString( "Simulator", "Dir", DEF_SIMDIR );

			// Clearing first lets Load run again to rescan without duplicating entries.
			this.m_installedVersions.Clear();
			this.m_installedVersions.AddRange( this.GetInstalledSimulatorVersions( this.m_simulatorDirectory ) );
			if ( this.m_installedVersions.Count > 0 )
			{
				this.m_selectedVersion = this.m_installedVersions[ 0 ];
			}

			string dir = m_setting.GetString( "Simulator", "Version", "" );
			// The saved folder is wrapped in a SimInfo and looked up through Equals, which
			// compares folder paths ignoring case, so the saved choice wins only if it is still
			// among the scanned subfolders.
			if ( SimInfo.IsSimulatorDirectory( dir ) )
			{
				SimInfo simInfo = new SimInfo( dir );
				if ( this.m_installedVersions.Contains( simInfo ) )
				{
					this.m_selectedVersion = simInfo;
				}
			}
		}
	}

	public SimInfo[] InstalledVersions
	{
		get
		{
			// Returns a copy, so callers cannot change the installed list.
			return this.m_installedVersions.ToArray();
		}
	}

	public SimInfo SelectedSimulator
	{
		get
		{
			return this.m_selectedVersion;
		}

		set
		{
			this.m_selectedVersion = value;
		}
	}

	public bool RunSimulator()
	{
		if ( m_selectedVersion is null ) return false;
		return m_selectedVersion.SimulatorRun();
	}

	public bool RunRemoteTool()
	{
		if ( m_selectedVersion is null ) return false;
		return m_selectedVersion.RemoteToolRun();
	}

	public bool RunCompareTool()
	{
		if ( m_selectedVersion is null ) return false;
		return m_selectedVersion.CompareToolRun();
	}

	public string Language
	{
		get
		{
			return MessageManager.GetLanguage();
		}

		set
		{
			MessageManager.SetLanguage( value );
		}
	}

	public string[] SupportedLanguages
	{
		get
		{
			return MessageManager.GetLanguageList();
		}
	}

	// シミュレータ検索
	private SimInfo[] GetInstalledSimulatorVersions(string dirPath)
	{
		List<SimInfo> simList = new List<SimInfo>();

		if ( !Directory.Exists( dirPath ) )
		{
			return simList.ToArray();
		}

		// Only direct subfolders are checked, unlike the recursive search in VersionScanner.
		string[] dirs = Directory.GetDirectories( dirPath, "*", SearchOption.TopDirectoryOnly );

		foreach ( string dir in dirs )
		{
			if ( SimInfo.IsSimulatorDirectory( dir ) )
			{
				simList.Add( new SimInfo( dir ) );
			}
		}

		return simList.ToArray();
	}

	public ProjectInfo GetVersionFromProject( string path )
	{
		return ProjectInfo.CreateProjectInfo( path );
	}

	public FileInfo GetVersionFromFile( string path )
	{
		return FileInfo.CreateFileInfo( path );
	}

	public string ControllerType
    {
		get { return this.m_controllerType; }
    }

	const string	PATH_SETTING	 = "FH-SimulatorLauncher.ini";
	const string	DEF_SIMDIR		 = @"C:\Program Files\OMRON\FZ_FH_FJ_Simulator";
	const string	DEF_CONTROLLERTYPE	 = @"FZ/FH/FJ-XXX";

	private IniFile				 m_setting;
	private SimInfo				 m_selectedVersion;
	private List<SimInfo>		 m_installedVersions	 = new List<SimInfo>();
	private string					m_controllerType	 = DEF_CONTROLLERTYPE;
	private string					m_simulatorDirectory	 = DEF_SIMDIR;
}
