/*
 * xUnit tests for the launcher's Model and its helpers. Each test builds version folders under a
 * random temp root. NewModel writes the launcher settings file beside the test binary, pointing it
 * at that root, and only then constructs a Model, which reads that file. Dispose deletes the root
 * and the settings file, so no test sees another's state. The tests cover listing and choosing
 * versions, starting programs, switching languages, reading compatibility from projects and binary
 * data files, DataBlock checks, saving, IniFile and VersionScanner.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Xunit;

// Model, MessageManager and the settings file beside the exe are shared by the whole process.
[assembly: CollectionBehavior( DisableTestParallelization = true )]

public class LauncherTests : IDisposable
{
	private readonly string m_root = Path.Combine( Path.GetTempPath(), Path.GetRandomFileName() );
	/// <summary>
	/// The settings file Model reads; it is deleted after each test so the next NewModel starts
	/// fresh.
	/// </summary>
	private readonly string m_settingFile = Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "FH-SimulatorLauncher.ini" );
	/// <summary>
	/// unchecked is needed because the literal is above int.MaxValue; DataBlockBytes writes it
	/// after the fields as the end marker.
	/// </summary>
	private const int ENDFLAG = unchecked( (int)0xFF444E45 );

	public LauncherTests()
	{
		Directory.CreateDirectory( this.m_root );
	}

	public void Dispose()
	{
		Directory.Delete( this.m_root, true );
		File.Delete( this.m_settingFile );
	}

	private static void WriteUtf16(string path, string text)
	{
		File.WriteAllText( path, text, Encoding.Unicode );
	}

	// 一つのバージョンフォルダ（Version.ini と代替プログラム）を作る。
	private string AddVersion(string name, string version, params string[] programs)
	{
		string dir = Path.Combine( this.m_root, name );
		Directory.CreateDirectory( dir );
		// Written as UTF-16; the test expects ToString to join Machine, Version and Date, e.g. "FH
		// 7.10 2021".
		WriteUtf16( Path.Combine( dir, "Version.ini" ), "[Version]\r\nMachine=FH\r\nVersion=" + version + "\r\nDate=2021\r\n" );
		foreach ( string program in programs )
		{
			// Each name gets a copy of simulator.exe. When run, a copy appends its file name and
			// working directory to simulator.log in its working directory.
			File.Copy( Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "simulator.exe" ), Path.Combine( dir, program ) );
		}
		return dir;
	}

	private Model NewModel(string savedVersion = "")
	{
		// Dir points the Model at the temp root, and Version holds the saved selection as a folder
		// path.
		WriteUtf16( this.m_settingFile, "[Simulator]\r\nDir=" + this.m_root + "\r\nVersion=" + savedVersion + "\r\n" );
		return new Model();
	}

	private static byte[] DataBlockBytes(string ident, int endFlag, params string[] fields)
	{
		var block = new MemoryStream();
		var bw = new BinaryWriter( block );
		// Size header: 8 bytes for this int and the end marker, 16 for the ident, 64 per field;
		// three fields give 216.
		bw.Write( 8 + 16 + 64 * fields.Length );
		// The ident is padded with NULs to exactly 16 ASCII bytes.
		bw.Write( Encoding.ASCII.GetBytes( ident.PadRight( 16, '\0' ) ) );
		foreach ( string field in fields )
		{
			// Each field is padded to 32 UTF-16 characters, which is 64 bytes.
			bw.Write( Encoding.Unicode.GetBytes( field.PadRight( 32, '\0' ) ) );
		}
		bw.Write( endFlag );
		return block.ToArray();
	}

	[Fact]
	public void Start_ListsVersionFoldersAndSelectsTheSavedOne()
	{
		string a = this.AddVersion( "A", "6.50" );
		string b = this.AddVersion( "B", "7.10" );
		Directory.CreateDirectory( Path.Combine( this.m_root, "plain" ) );

		Model model = this.NewModel( b );
		// "plain" has no Version.ini, so only A and B are listed.
		Assert.Equal( new[] { a, b }, model.InstalledVersions.Select( v => v.DirectoryPath ).OrderBy( p => p ) );
		Assert.Equal( b, model.SelectedSimulator.DirectoryPath );
		Assert.Equal( "FH 7.10 2021", model.SelectedSimulator.ToString() );

		// A saved path that is not a version folder falls back to the first installed version.
		model = this.NewModel( Path.Combine( this.m_root, "plain" ) );
		Assert.Equal( model.InstalledVersions[ 0 ], model.SelectedSimulator );
	}

	[Fact]
	public void Run_StartsTheProgramsOfTheSelectedFolder()
	{
		string a = this.AddVersion( "A", "6.50", "FZ-CoreRA.exe", "FZ-RemoteOperator.exe", "CentralizedManager.exe" );
		string b = this.AddVersion( "B", "7.10", "FZ-CoreRA.exe", "FZ-RemoteOperator.exe" );
		Model model = this.NewModel( a );

		// A has CentralizedManager.exe and supports the compare tool; B lacks it, and the test
		// expects false there.
		Assert.True( model.SelectedSimulator.SupportCompareTool );
		string log = Path.Combine( a, "simulator.log" );
		var runs = new Func<bool>[] { model.RunSimulator, model.RunRemoteTool, model.RunCompareTool };
		for ( int run = 0; run < runs.Length; ++run )
		{
			// 代替プログラムが同時にログへ追記しないよう、一つずつ終わりを待つ。
			Assert.True( runs[ run ]() );
			// Polls up to 300 × 100 ms, i.e. 30 s, until the log holds run + 1 lines.
			for ( int i = 0; i < 300 && ( ! File.Exists( log ) || File.ReadAllLines( log ).Length <= run ); ++i )
			{
				Thread.Sleep( 100 );
			}
		}
		// Each program ran with the selected version folder as its working directory.
		Assert.Equal( new[] { "FZ-CoreRA.exe " + a, "FZ-RemoteOperator.exe " + a, "CentralizedManager.exe " + a }, File.ReadAllLines( log ) );

		model.SelectedSimulator = model.InstalledVersions.Single( v => v.DirectoryPath == b );
		Assert.False( model.SelectedSimulator.SupportCompareTool );
		Assert.False( model.RunCompareTool() );

		// With nothing selected, every run method returns false.
		model.SelectedSimulator = null;
		Assert.False( model.RunSimulator() );
		Assert.False( model.RunRemoteTool() );
		Assert.False( model.RunCompareTool() );
	}

	[Fact]
	public void Language_ListsTheMessageFilesAndSwitchesTheTexts()
	{
		Model model = this.NewModel();
		// With no language in the settings, the default is Japanese.
		Assert.Equal( "Japanese", model.Language );
		Assert.Equal( new[] { "English", "Japanese" }, model.SupportedLanguages.OrderBy( l => l ) );
		string japanese = MessageManager.GetText( "UI", "MSG_btn_RunSimulator" );

		model.Language = "English";
		Assert.Equal( "Start simulator", MessageManager.GetText( "UI", "MSG_btn_RunSimulator" ) );
		Assert.NotEqual( japanese, MessageManager.GetText( "UI", "MSG_btn_RunSimulator" ) );
		// An unknown key returns "#ERROR".
		Assert.Equal( "#ERROR", MessageManager.GetText( "UI", "NoSuchKey" ) );
	}

	[Fact]
	public void Compatibility_ReadsProjectsAndDataFiles()
	{
		this.AddVersion( "A", "6.50" );
		Model model = this.NewModel();

		string project = Path.Combine( this.m_root, "project" );
		Directory.CreateDirectory( project );
		WriteUtf16( Path.Combine( project, "ProjectInfo.ini" ), "[parameter]\r\nProjectName=Line 1\r\nComment=memo\r\nVersion=FH 6.50 2020\r\n" );
		ProjectInfo info = model.GetVersionFromProject( project );
		Assert.Equal( "FH 6.50 2020", info.Version );
		Assert.Equal( "Line 1", info.Title );
		Assert.Equal( "memo", info.Comment );
		// The idents match even though the project's date (2020) differs from the installed one
		// (2021).
		Assert.Equal( model.InstalledVersions[ 0 ].CompatibilityIdent, info.CompatibilityIdent );

		string file = Path.Combine( this.m_root, "data.dat" );
		File.WriteAllBytes( file, DataBlockBytes( "FZ-ABC.###", ENDFLAG, "FH", "7.10", "2023" ) );
		Assert.Equal( "FH 7.10 2023", model.GetVersionFromFile( file ).Version );

		// The root has no ProjectInfo.ini, so no info is returned.
		Assert.Null( model.GetVersionFromProject( this.m_root ) );
		// The same block with a different ident prefix is rejected with null.
		File.WriteAllBytes( file, DataBlockBytes( "XX-ABC.###", ENDFLAG, "FH", "7.10", "2023" ) );
		Assert.Null( model.GetVersionFromFile( file ) );
	}

	[Fact]
	public void DataBlock_RejectsATooSmallSizeAndAMissingEndMarker()
	{
		// A stream holding only a size of 4 throws, and so does a block whose end marker is 0.
		Assert.ThrowsAny<Exception>( () => new DataBlock( new MemoryStream( BitConverter.GetBytes( 4 ) ) ) );
		Assert.ThrowsAny<Exception>( () => new DataBlock( new MemoryStream( DataBlockBytes( "FZ-ABC.###", 0 ) ) ) );
		// A well-formed block with no fields gives a DataSize of 16.
		Assert.Equal( 16, new DataBlock( new MemoryStream( DataBlockBytes( "FZ-ABC.###", ENDFLAG ) ) ).DataSize );
	}

	[Fact]
	public void Save_KeepsLanguageAndSelectedVersion()
	{
		this.AddVersion( "A", "6.50" );
		string b = this.AddVersion( "B", "7.10" );
		Model model = this.NewModel();
		model.Language = "English";
		model.SelectedSimulator = model.InstalledVersions.Single( v => v.DirectoryPath == b );
		model.Save();

		// The language is reset first, so the new Model must take English from the saved file.
		MessageManager.SetLanguage( "Japanese" );
		Model again = new Model();
		Assert.Equal( "English", again.Language );
		Assert.Equal( b, again.SelectedSimulator.DirectoryPath );
	}

	[Fact]
	public void IniFile_ReadsKeysBeforeTheFirstSectionFallsBackOnNonNumbersAndReportsAFailedFlush()
	{
		string path = Path.Combine( this.m_root, "test.ini" );
		File.WriteAllText( path, "top=1\r\n[s]\r\nnumber=42\r\ntext=abc\r\n" );
		IniFile file = new IniFile( path );
		// An empty section name reaches keys placed before the first section.
		Assert.Equal( "1", file.GetString( "", "top", "" ) );
		Assert.Equal( 42, file.GetInt( "s", "number", 0 ) );
		// A value that is not a number returns the default, 7.
		Assert.Equal( 7, file.GetInt( "s", "text", 7 ) );
		// The path runs through an existing file, so nothing can be written and Flush returns
		// false.
		Assert.False( new IniFile( Path.Combine( path, "unwritable.ini" ) ).Flush() );
	}

	[Fact]
	public void VersionScanner_FindsNestedVersionFiles()
	{
		string nested = Path.Combine( this.m_root, "group", "V7" );
		Directory.CreateDirectory( nested );
		WriteUtf16( Path.Combine( nested, "Version.ini" ), "[Version]\r\nMachine=FH\r\nVersion=7.10\r\nDate=2023\r\n" );

		// The scanner finds the Version.ini two levels down, and ToString appends the folder name
		// "V7".
		VersionInfo info = VersionScanner.GetVersionInfoList( this.m_root ).Single();
		Assert.Equal( nested, info.DirectoryName );
		Assert.Equal( "FH 7.10 2023 V7", info.ToString() );
	}
}
