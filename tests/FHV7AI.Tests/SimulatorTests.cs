/*
 * UI tests for the simulator's InitializeForm, driven through its controls by name. The
 * constructor requires the personal folder to be inside the temp folder, deletes the common
 * settings ini, creates a Mainform and shows the dialog without blocking. Message boxes are closed
 * by a timer and counted, so each test can assert how many appeared. Dispose removes the data
 * folder and every renamed copy of it.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using FHV7AI_Simulator;
using Xunit;

// Run with HOME set to a temporary folder: the dialog renames the data folder there.
public class SimulatorTests : IDisposable
{
	private readonly string m_home = Environment.GetFolderPath( Environment.SpecialFolder.Personal );
	private readonly string m_dataFolder;
	private readonly string m_commonSetting = Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "Release_x64", "FactoryData", "CommonData", "CommonSetting.ini" );
	private readonly Mainform m_mainform;
	private readonly InitializeForm m_form;

	public SimulatorTests()
	{
		// Stops unless the personal folder lies under the temp folder, because the tests create,
		// rename and delete folders there.
		Assert.StartsWith( Path.GetTempPath(), this.m_home + "/" );
		this.m_dataFolder = Path.Combine( this.m_home, "OMRON FZ" );
		Directory.CreateDirectory( Path.GetDirectoryName( this.m_commonSetting ) );
		// Every test starts with no settings file; Cancel_WritesNothing checks that it stays
		// absent.
		File.Delete( this.m_commonSetting );
		this.m_mainform = new Mainform();
		this.m_form = new InitializeForm( this.m_mainform );
		this.m_form.Show();
	}

	public void Dispose()
	{
		this.m_form.Dispose();
		this.m_mainform.Dispose();
		foreach ( string dir in Directory.GetDirectories( this.m_home, "OMRON FZ*" ) )
		{
			Directory.Delete( dir, true );
		}
	}

	// Runs the action while a timer closes each message box it opens; returns how many it closed.
	private static int CloseMessageBoxes(Action action)
	{
		int closed = 0;
		// A Windows Forms timer ticks through the message loop, which the modal message box keeps
		// running, so the tick can close the box that is blocking action.
		using ( var timer = new Timer() { Interval = 100 } )
		{
			timer.Tick += ( sender, e ) => {
				// ToList takes a snapshot first, since closing forms changes OpenForms while it is
				// enumerated.
				foreach ( Form box in Application.OpenForms.Cast<Form>().Where( f => f.GetType().Name == "MessageBoxForm" ).ToList() )
				{
					box.Close();
					++closed;
				}
			};
			timer.Start();
			action();
		}
		return closed;
	}

	private int Click(string name, string button)
	{
		this.m_form.Controls[ "txt_fileName" ].Text = name;
		// PerformClick runs the click handler synchronously, so every message box it shows is
		// counted before this returns.
		return CloseMessageBoxes( () => ( (Button)this.m_form.Controls[ button ] ).PerformClick() );
	}

	private string Setting(string section, string key)
	{
		// Reuses Mainform's ini reader on the common settings; a missing key reads as "#ERROR".
		return this.m_mainform.GetMessageString( section, key, this.m_commonSetting );
	}

	[Fact]
	public void Ok_WithoutDataFolder_WritesTheSettings()
	{
		// With no data folder, OK shows no message box, closes with OK and writes the image folder
		// path and Initialized=True.
		Assert.Equal( 0, this.Click( "1", "btn_YES" ) );
		Assert.Equal( DialogResult.OK, this.m_form.DialogResult );
		Assert.Equal( this.m_home + @"\OMRON FZ\USBDisk\IMAGES", this.Setting( "QuickAccess", "ImageFolder" ) );
		Assert.Equal( "True", this.Setting( "FHV7AI", "Initialized" ) );
	}

	[Fact]
	public void Ok_WithDataFolder_RenamesItToTheSuffixedName()
	{
		Directory.CreateDirectory( Path.Combine( this.m_dataFolder, "USBDisk" ) );
		// One message box appears, and the folder moves to the name with "_backup" appended,
		// keeping its contents.
		Assert.Equal( 1, this.Click( "backup", "btn_YES" ) );
		Assert.Equal( DialogResult.OK, this.m_form.DialogResult );
		Assert.False( Directory.Exists( this.m_dataFolder ) );
		Assert.True( Directory.Exists( Path.Combine( this.m_dataFolder + "_backup", "USBDisk" ) ) );
	}

	[Fact]
	public void Ok_WithATakenName_KeepsBothFoldersAndStaysOpen()
	{
		Directory.CreateDirectory( this.m_dataFolder );
		Directory.CreateDirectory( this.m_dataFolder + "_taken" );
		// The target name exists, so one message box appears, nothing is renamed, and the dialog
		// stays open with no result.
		Assert.Equal( 1, this.Click( "taken", "btn_YES" ) );
		Assert.True( Directory.Exists( this.m_dataFolder ) );
		Assert.True( this.m_form.Visible );
		Assert.Equal( DialogResult.None, this.m_form.DialogResult );
	}

	[Fact]
	public void Validating_CancelsOnAnInvalidCharacter()
	{
		// The private Validating handler is called by reflection with a fresh CancelEventArgs.
		MethodInfo validating = typeof( InitializeForm ).GetMethod( "txt_fileName_Validating", BindingFlags.NonPublic | BindingFlags.Instance );
		Control textBox = this.m_form.Controls[ "txt_fileName" ];
		foreach ( string name in new[] { "a/b", "ok" } )
		{
			var e = new CancelEventArgs();
			textBox.Text = name;
			// "a/b" shows one message box and sets Cancel; "ok" shows none and leaves it false.
			Assert.Equal( name == "ok" ? 0 : 1, CloseMessageBoxes( () => validating.Invoke( this.m_form, new object[] { textBox, e } ) ) );
			Assert.Equal( name != "ok", e.Cancel );
		}
	}

	[Fact]
	public void Cancel_WritesNothing()
	{
		Directory.CreateDirectory( this.m_dataFolder );
		Assert.Equal( 0, this.Click( "1", "btn_Cancel" ) );
		Assert.Equal( DialogResult.Cancel, this.m_form.DialogResult );
		// Cancel writes no settings file and leaves the data folder untouched.
		Assert.False( File.Exists( this.m_commonSetting ) );
		Assert.True( Directory.Exists( this.m_dataFolder ) );
	}

	[Fact]
	public void Start_ResolvesSatelliteAssembliesFromAddFiles()
	{
		string addFiles = Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "AddFiles" );
		Directory.CreateDirectory( Path.Combine( addFiles, "de-DE" ) );
		// A copy of simulator.exe is placed as a de-DE satellite file under AddFiles. The private
		// static ResolveFromLibs must return an assembly for a request naming that culture. The
		// finally block removes the folder even when the assertion fails.
		File.Copy( Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "simulator.exe" ), Path.Combine( addFiles, "de-DE", "simulator.resources.dll" ) );
		MethodInfo resolve = typeof( Mainform ).Assembly.GetType( "FHV7AI_Simulator.Program" ).GetMethod( "ResolveFromLibs", BindingFlags.NonPublic | BindingFlags.Static );
		try
		{
			Assert.NotNull( resolve.Invoke( null, new object[] { null, new ResolveEventArgs( "simulator.resources, Culture=de-DE" ) } ) );
		}
		finally
		{
			Directory.Delete( addFiles, true );
		}
	}

	[Fact]
	public void Language_ComesFromTheCommonSetting()
	{
		string lang = Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "LANG" );
		string english = new IniFile( Path.Combine( lang, "Message_English.msg" ), Encoding.Unicode ).GetString( "UI", "MSG_lbl_Initialize1", "" );
		// With no settings file, the Japanese file is chosen, and the shown label differs from the
		// English text.
		Assert.Equal( Path.Combine( lang, "Message_Japanese.msg" ), this.m_mainform.GetLanguageFileName() );
		Assert.NotEqual( english, this.m_form.Controls[ "lbl_Initialize1" ].Text );

		// With Language=1, a newly built dialog shows the English text.
		File.WriteAllText( this.m_commonSetting, "[FHV7AI]\r\nLanguage=1\r\n" );
		using ( var form = new InitializeForm( this.m_mainform ) )
		{
			Assert.Equal( english, form.Controls[ "lbl_Initialize1" ].Text );
		}
	}
}
