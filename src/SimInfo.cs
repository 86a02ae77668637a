/*
 * Represents one installed simulator folder, identified by its path and described by the Machine,
 * Version and Date values of its UTF-16 Version.ini. Equality, inequality and hashing all compare
 * the folder path ignoring case, which lets Model find a saved folder in its scanned list. The
 * three run methods start a program from the folder, using the folder as the working directory,
 * and report false if starting it throws.
 */
using System;
using System.Text;
using System.IO;
using System.Diagnostics;

public class SimInfo
{
	public SimInfo(string directoryPath)
	{
		// For a folder without Version.ini, the object keeps an empty directory path and empty
		// version strings.
		if ( IsSimulatorDirectory( directoryPath ) )
		{
			this.m_dir = directoryPath;

			IniFile file = new IniFile( Path.Combine( directoryPath, "Version.ini" ), Encoding.Unicode );

			this.m_controllerType = file.GetString( "Version", "Machine", "" );
			this.m_majorVersion   = file.GetString( "Version", "Version", "" );
			this.m_minorVersion   = file.GetString( "Version", "Date", "" );
		}
	}

	// ディレクトリ
	public string DirectoryPath
	{
		get { return this.m_dir; }
	}

	// シミュレータを実行する。
	public bool SimulatorRun()
	{
		try
		{
			string path = Path.Combine( this.m_dir, "FZ-CoreRA.exe" );

			// A missing executable still returns true here, whereas CompareToolRun returns false
			// in that case.
			if ( File.Exists( path ) )
			{
				Process.Start( new ProcessStartInfo() { FileName = path, WorkingDirectory = this.m_dir} );
			}
		}
		catch
		{
			return false;
		}

		return true;
	}

	// FZ-RemoteOperatorを実行する
	public bool RemoteToolRun()
	{
		try
		{
			string path = Path.Combine( this.m_dir, "FZ-RemoteOperator.exe" );

			if ( File.Exists( path ) )
			{
				Process.Start( new ProcessStartInfo() { FileName = path, WorkingDirectory = this.m_dir } );
			}
		}
		catch
		{
			return false;
		}
		return true;
	}

	// センター情報管理ツールを実行する。
	public bool CompareToolRun()
	{
		try
		{
			string path = Path.Combine( this.m_dir, "CentralizedManager.exe" );

			if ( File.Exists( path ) )
			{
				Process.Start( new ProcessStartInfo() { FileName = path, WorkingDirectory = this.m_dir } );
			}
			else
			{
				return false;
			}
		}
		catch
		{
			return false;
		}
		return true;
	}

	public override string ToString()
	{
		return this.Version;
	}

	public static bool IsSimulatorDirectory(string directoryPath)
	{
		return File.Exists( Path.Combine( directoryPath, "Version.ini" ) );
	}

	public bool SupportCompareTool
	{
		get
		{
			return File.Exists( Path.Combine( this.m_dir, "CentralizedManager.exe" ) );
		}
	}
	
	public static bool operator ==(SimInfo a, SimInfo b)
	{
		// Null operands compare as null paths, so two nulls are equal, while null against any
		// instance is not, since DirectoryPath is never null.
		return String.Compare( a?.DirectoryPath, b?.DirectoryPath, true ) == 0;
	}

	public static bool operator !=(SimInfo a, SimInfo b)
    {
		return !( a == b );
    }

	public override bool Equals(object obj)
	{
		SimInfo other = obj as SimInfo;

		return ( (object)other != null ) && ( String.Compare( this.DirectoryPath, other.DirectoryPath, true ) == 0 );
	}

	public override int GetHashCode()
	{
		// Lower-casing matches the case-insensitive equality, so 'C:\Sim' and 'c:\sim' hash alike;
		// a null path hashes to 0.
		return this.DirectoryPath?.ToLowerInvariant().GetHashCode() ?? 0;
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

	private string		   m_dir			 = "";

	private string	 m_controllerType	 = "";
	private string	 m_majorVersion		 = "";
	private string	 m_minorVersion		 = "";
}
