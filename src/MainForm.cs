/*
 * Compares the local Go.exe version with a remote version list and, when a newer one is published,
 * downloads Go.exe, the O_Pluss library and language files, replaces them on disk and starts the
 * new executable. The constructor reads the language and theme from the cfg file, checks that
 * required files exist, then starts a BackgroundWorker that fetches the update list, language list
 * and change log (each with a mirror fallback) and reports through shared flags. A one-shot UI
 * timer runs Start_Back_Work, which pumps messages while polling those flags, restarts the worker
 * on Retry, then decides what to do from the version comparison. All downloads go one at a time
 * through a single WebClient whose Completed handler sets DL_Comp, and the static Go_Exit flag,
 * set when the form closes, is checked throughout to abandon the flow. Message texts and control
 * captions are replaced from the selected language ini file by Make_Translate.
 */
using MetroFramework.Forms;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Collections.Generic;
using System.Net;
using MetroFramework.Components;
using MetroFramework.Controls;

namespace MetroFramework.Demo {

    public partial class MainForm : MetroForm {
        /// <summary>
        /// Scratch slot for the last INI value read on the UI thread; the constructor and GetLang
        /// both overwrite it, so its value is only meaningful right after the read that assigned
        /// it.
        /// </summary>
        private string buff;
        /// <summary>
        /// Static scratch slot for the translation lookups in DoTranslate and DoTranslateMSG.
        /// </summary>
        private static string buff3;

        /// <summary>
        /// Folder that holds O_Pluss.dll; both the startup library check and the DLL replacement
        /// step build their paths from it.
        /// </summary>
        string path_DLL = Application.StartupPath + "\\Libraries";
        /// <summary>
        /// Folder where new language files are written when the server lists a language that has no
        /// local ini yet.
        /// </summary>
        string path_Lang= Application.StartupPath + "\\Languages";

        /// <summary>
        /// Reader for the cfg and language ini files used by instance code; the static translation
        /// helpers use ini2 instead.
        /// </summary>
        INI ini = new INI();
        /// <summary>
        /// Settings file next to the executable; if it is missing, the constructor tries to restore
        /// it from the copy under the roaming application data folder.
        /// </summary>
        public static string pathcfg = Application.StartupPath +   "\\Owner.cfg";
        /// <summary>
        /// Primary and mirror addresses come in pairs for the update list, language list and change
        /// log; the mirror is asked only when the primary request returns status 0.
        /// </summary>
        string UpdateList_URL = "http://primary.example/update/last";
        string UpdateList_Mirror_URL = "http://mirror.example/update/last";
        string LangList_URL = "http://primary.example/update/last_lang";
        string LangList_Mirror_URL = "http://mirror.example/update/last_lang";
        string ChangeLog_URL = "http://primary.example/update/changeLog";
        string ChangeLog_Mirror_URL = "http://mirror.example/update/changeLog";
        /// <summary>
        /// Caption used for the library-missing and cfg-restore message boxes.
        /// </summary>
        public static  string go = "Garena Owner";

        /// <summary>
        /// Set by the background check once it has finished, successfully or not; Start_Back_Work
        /// waits on this flag.
        /// </summary>
        public bool Update_checked;
        /// <summary>
        /// Set together with Update_checked when the user cancels after a failed check;
        /// Start_Back_Work then ends the process.
        /// </summary>
        public bool Update_Faild;
        /// <summary>
        /// Set by the worker when the user picks Retry; Start_Back_Work restarts the worker and
        /// clears it.
        /// </summary>
        public bool Update_retry;
        /// <summary>
        /// Lines of the update list: [0] latest version, [1] minimum supported version, [2] manual
        /// download address, [3] Go.exe download address, [4] latest O_Pluss version, [5] O_Pluss
        /// download address.
        /// </summary>
        public List<string> updatelinks;
        /// <summary>
        /// Lines of the form name|version|download address, consumed by GetLang.
        /// </summary>
        public List<string> updateLang;
        /// <summary>
        /// Change log lines shown in ChangeLogTextBox.
        /// </summary>
        public List<string> updateLog;

        /// <summary>
        /// Set when the form closes or the cfg restore fails; every wait loop and step in the
        /// update flow checks it and returns early.
        /// </summary>
        public static bool Go_Exit;

        /// <summary>
        /// System.Windows.Forms timer, so its Tick runs on the UI thread; it fires once because
        /// both Tick handlers stop it.
        /// </summary>
        Timer Back_Work = new Timer();
        /// <summary>
        /// Keeps a Retry of the background check from fetching the update list again once it has
        /// succeeded; only the language list and change log are then refetched.
        /// </summary>
        bool UpdateList_Fetched;
        /// <summary>
        /// Set when O_Pluss.dll is older than the server copy; it controls the wait, the
        /// host-process shutdown and the DLL replacement steps.
        /// </summary>
        public bool OplusDL;
        public bool ORoomDL;
        public bool GoDL;
        public static string Garena_Plus_path = "";

        /// <summary>
        /// Single client shared by every download; only one asynchronous download runs at a time,
        /// which is why each step waits on DL_Comp before starting the next.
        /// </summary>
        WebClient webClient = new WebClient();
        /// <summary>
        /// Content-Length reported by the server for the last download, compared against the size
        /// written to disk.
        /// </summary>
        private long bytes_total;
        /// <summary>
        /// Set by Completed when the current asynchronous download ends (including on error or
        /// cancellation) and cleared before each new download.
        /// </summary>
        public bool DL_Comp;
        /// <summary>
        /// Default English texts; Make_Translate overwrites these fields from the language file
        /// when one is selected.
        /// </summary>
        string Restore_MSG = "Error: Can't restore backup owner.cfg ,please unZip this app!";
        string Libraries_MSG = "Error: Can't find Libraries ,Please Redownload App !";

        string Update_Problem_MSG = "Update Data Cropped !";
        string Update_Find_MSG = "Update found";
        string Update_Ttile_MSG = "Check Update System Message";
        string Update_Failed_MSG = "Faild connect to server !";
        string New_Version_MSG = "Newer version is available ,Update now?";
        string OLD_MSG = "Your version is too old !  please download new version manually";
        string Invalid_Ver_MSG = "Current version is Fake! please download new version manually";
        string DL_TXT = "Downloading file :";
        string DL_Fail_MSG = "Failed to download this file ,please download new version manually !";
        string Install_TXT = "Installing Now ...";
        string Close_Proc_MSG = "Some process ( Go.exe & ... ) will be close to download and install update !";
        string DL_Miss_MSG = "Downloaded file miss ,please download new version manually";
        string Close_Go_MSG = "Close Go.exe and retry";
        string Close_Gg_MSG = "Please close Garena+ ,Garena Room  and retry";
        string Updated_MSG = "Your current version Successfully updated !";
        string Last_MSG = "You have the last version";
        string DL_Lang_MSG = "Downloading Lang :";
        string Copy_MSG = "Failed to copy this file :";

        /// <summary>
        /// Runs Make_Back_Check_Update off the UI thread; it is started from the constructor and
        /// again from Start_Back_Work after a Retry.
        /// </summary>
        BackgroundWorker Make_BackG = new BackgroundWorker();
        /// <summary>
        /// One local language file found by GetLang: name taken from the file name, full path, and
        /// the version read from its Setting/Version key.
        /// </summary>
        public struct Languages
        {
            public string Name;
            public string File;
            public Version Ver;
        }

        /// <summary>
        /// Local languages collected by GetLang and matched by name against the server list.
        /// </summary>
        public static List<Languages> List_Langs = new List<Languages>();
        /// <summary>
        /// Full path of the language ini whose Lang_Name matches the cfg's Lang setting; it stays
        /// null when no match is found, and the translation helpers then keep the defaults.
        /// </summary>
        public static string Langs_File;

        /// <summary>
        /// Sets up translation, checks the install, starts the background check, then applies theme
        /// and colour style from the cfg; controls must exist before Make_Translate, so the
        /// language file is located first and translation runs after InitializeComponent.
        /// </summary>
        public MainForm()
        {
            // The Lang setting holds a display name, not a file name; each Languages\*.ini is
            // searched for a matching Setting/Lang_Name value.
            if (!string.IsNullOrEmpty(buff = ini.IniReadValue("Setting", "Lang", pathcfg)))
            {
                string Lang = buff;
                if (System.IO.Directory.Exists(Application.StartupPath + "\\Languages"))
                {
                    String path = Application.StartupPath + "\\Languages";
                    DirectoryInfo dirInfo = new DirectoryInfo(path);
                    // This will return a FileInfo array.
                    foreach (FileInfo f in dirInfo.GetFiles("*.ini"))
                    {
                        try
                        {
                            // The first file whose Lang_Name equals the setting exactly
                            // (case-sensitive) wins; a file that fails to read is skipped by the
                            // empty catch.
                            if (!string.IsNullOrEmpty(buff = ini.IniReadValue("Setting", "Lang_Name", f.FullName)))
                            {
                                if (buff == Lang)
                                {
                                    Langs_File = f.FullName;
                                    break;
                                }
                            }
                        }
                        catch
                               {

                               }
                    }
                }
            }

            // The worker only fetches data and sets flags; the UI reacts later in Start_Back_Work.
            Make_BackG.DoWork += new DoWorkEventHandler(Make_Back_Check_Update);
            Make_BackG.WorkerSupportsCancellation = true;

            Back_Work.Tick += new EventHandler(Start_Back_Work);
            // Extra handler stops the timer after Start_Back_Work returns, so the tick never
            // repeats even though Start_Back_Work runs for the whole update.
            Back_Work.Tick += (s, e) => { Back_Work.Stop(); };

            InitializeComponent();
            // Must follow InitializeComponent because it rewrites the captions of designer-created
            // controls.
            Make_Translate();

            // Any one of these four files missing ends the process at once, before the update
            // check starts.
            if (!System.IO.File.Exists(path_DLL + "\\O_Pluss.dll") ||
                !System.IO.File.Exists(Application.StartupPath + "\\Go.exe") ||
                !System.IO.File.Exists(Application.StartupPath + "\\Ionic.Zip.dll") ||
                !System.IO.File.Exists(Application.StartupPath + "\\System.Data.SQLite.dll"))
            {
                MessageBox.Show(Libraries_MSG, go, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                // Environment.Exit terminates the process immediately, so the lines after it do
                // not run.
                Environment.Exit(Environment.ExitCode); Application.Exit();
                return;
            }

            try { Ver_Cur_Label.Text = FileVersionInfo.GetVersionInfo(Application.StartupPath + "\\Go.exe").FileVersion.ToString(); }
            catch {
            }

            // The check starts before the cfg is restored or the theme applied; the worker reads
            // no cfg values, so this order does not affect it.
            Make_BackG.RunWorkerAsync();
            // With the default 100 ms interval the tick, and so Start_Back_Work, begins shortly
            // after the message loop starts.
            Back_Work.Enabled = true;

            // A missing Owner.cfg is restored from the copy under the roaming application data Go
            // folder; if there is no copy, default Light/Green styling is used.
            if (!System.IO.File.Exists(pathcfg))
            {
                if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Go\\owner.cfg"))
                {
                    try
                    {
                        // Overwrites the destination if it exists, so a restore racing with
                        // another writer does not fail on an existing file.
                        File.Copy(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Go\\owner.cfg", pathcfg, true);
                    }
                    catch
                    {
                        MessageBox.Show(Restore_MSG, go, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                        // Go_Exit makes Start_Back_Work leave its wait loop and terminate the
                        // process, whatever the background check is doing.
                        Go_Exit = true;
                        Application.Exit(); return;
                    }
                }
                else
                {
                    metroStyleManager.Theme = MetroThemeStyle.Light;
                    metroStyleManager.Style = MetroColorStyle.Green;
                }
            }

            //Cfg.pathcfg File founded successfully ( read Style )

            if (System.IO.File.Exists(pathcfg))
            {
                // Only the exact value Light selects the light theme; any other non-empty value
                // selects Dark, and an empty or missing key falls back to Light.
                if (!string.IsNullOrEmpty(buff = ini.IniReadValue("Setting", "Theme", pathcfg)))
                {
                    if (buff == "Light")
                        metroStyleManager.Theme = MetroThemeStyle.Light;
                    else
                        metroStyleManager.Theme = MetroThemeStyle.Dark;
                }
                else
                    metroStyleManager.Theme = MetroThemeStyle.Light;

                if (!String.IsNullOrEmpty(buff = ini.IniReadValue("Setting", "Style", pathcfg)))
                {
                    // Names must match the enum spelling exactly; any unknown value, for example
                    // green in lower case, falls to Green.
                    switch (buff)
                    {
                        case "Black":
                            metroStyleManager.Style = MetroColorStyle.Black;
                            break;
                        case "Blue":
                            metroStyleManager.Style = MetroColorStyle.Blue;
                            break;
                        case "Brown":
                            metroStyleManager.Style = MetroColorStyle.Brown;
                            break;
                        case "Green":
                            metroStyleManager.Style = MetroColorStyle.Green;
                            break;
                        case "Lime":
                            metroStyleManager.Style = MetroColorStyle.Lime;
                            break;
                        case "Magenta":
                            metroStyleManager.Style = MetroColorStyle.Magenta;
                            break;
                        case "Orange":
                            metroStyleManager.Style = MetroColorStyle.Orange;
                            break;
                        case "Pink":
                            metroStyleManager.Style = MetroColorStyle.Pink;
                            break;
                        case "Purple":
                            metroStyleManager.Style = MetroColorStyle.Purple;
                            break;
                        case "Red":
                            metroStyleManager.Style = MetroColorStyle.Red;
                            break;
                        case "Silver":
                            metroStyleManager.Style = MetroColorStyle.Silver;
                            break;
                        case "Teal":
                            metroStyleManager.Style = MetroColorStyle.Teal;
                            break;
                        case "White":
                            metroStyleManager.Style = MetroColorStyle.White;
                            break;
                        case "Yellow":
                            metroStyleManager.Style = MetroColorStyle.Yellow;
                            break;
                        default:
                            metroStyleManager.Style = MetroColorStyle.Green;
                            break;
                    }
                }
                else
                    metroStyleManager.Style = MetroColorStyle.Green;
            }
        }


        /// <summary>
        /// Worker body: fetches the update list (skipped after a success), then the language list
        /// and, if that succeeds, the change log, setting Update_checked, Update_Faild or
        /// Update_retry for Start_Back_Work to act on.
        /// </summary>
        protected void Make_Back_Check_Update(object sender, DoWorkEventArgs e)
        {
            if (!UpdateList_Fetched)
            {
                // Status 0 is treated as a connection failure: after a one-second pause the same
                // request goes to the mirror, and only the mirror's result is used.
                UpdateResult listResult = update.UpdateCheck(UpdateList_URL, 4, false);
                if (listResult.status == 0) { System.Threading.Thread.Sleep(1000); listResult = update.UpdateCheck(UpdateList_Mirror_URL, 4, false); }
                updatelinks = listResult.updatelinks;
                // Status -1 shows the damaged-data message, 0 the connection message, and any
                // other value counts as success.
                switch (listResult.status)
                {
                    case -1:
                        // Retry only sets a flag and returns; the worker is restarted by
                        // Start_Back_Work once IsBusy turns false, so it never re-enters itself.
                        if (MessageBox.Show(Update_Problem_MSG, Update_Ttile_MSG, MessageBoxButtons.RetryCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification) == DialogResult.Retry)
                        { Update_retry = true; return; }
                        Update_Faild = true;
                        Update_checked = true;
                        return;
                    case 0:
                        // When the app is already closing, no prompt is shown and the check is
                        // marked failed straight away.
                        if (!Go_Exit)
                            if (MessageBox.Show(Update_Failed_MSG, Update_Ttile_MSG, MessageBoxButtons.RetryCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification) == DialogResult.Retry)
                            { Update_retry = true; return; }
                        Update_Faild = true;
                        Update_checked = true;
                        return;
                    default:
                        //we have update list
                        UpdateList_Fetched = true;
                        break;
                }
            }
            // The language list is fetched again on every Retry, because only the update list is
            // remembered by UpdateList_Fetched.
            UpdateResult langResult = update.UpdateCheck(LangList_URL, 4, false);
            if (langResult.status == 0) { System.Threading.Thread.Sleep(1000); langResult = update.UpdateCheck(LangList_Mirror_URL, 4, false); }
            updateLang = langResult.updatelinks;
            // The failure cases end with break rather than return, but nothing follows the switch,
            // so the effect is the same as in the list check above.
            switch (langResult.status)
            {
                case -1:
                    if (MessageBox.Show(Update_Problem_MSG, Update_Ttile_MSG, MessageBoxButtons.RetryCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification) == DialogResult.Retry)
                    { Update_retry = true; return; }
                    Update_Faild = true;
                    Update_checked = true;
                    break;
                case 0:
                    if (!Go_Exit)
                        if (MessageBox.Show(Update_Failed_MSG, Update_Ttile_MSG, MessageBoxButtons.RetryCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification) == DialogResult.Retry)
                        { Update_retry = true; return; }
                    Update_Faild = true;
                    Update_checked = true;
                    break;
                default:
                    //we have update list

                    UpdateResult logResult = update.UpdateCheck(ChangeLog_URL, 1, false);
                    if (logResult.status == 0) { System.Threading.Thread.Sleep(1000); logResult = update.UpdateCheck(ChangeLog_Mirror_URL, 1, false); }
                    updateLog = logResult.updatelinks;


                    Update_checked = true;
                    break;
            }
        }
        
        /// <summary>
        /// Same fetch-with-mirror pattern as the language step of Make_Back_Check_Update, using
        /// fixed English texts; only status 1 marks success, so other positive statuses leave
        /// Update_checked unchanged.
        /// </summary>
        protected void Make_Back_Check_Lang(object sender, DoWorkEventArgs e)
        {
            UpdateResult langResult = update.UpdateCheck(LangList_URL, 4, false);
            if (langResult.status == 0) { System.Threading.Thread.Sleep(1000); langResult = update.UpdateCheck(LangList_Mirror_URL, 4, false); }
            updateLang = langResult.updatelinks;
            switch (langResult.status)
            {
                case -1:
                    if (MessageBox.Show("update Link problem !!", go, MessageBoxButtons.RetryCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification) == DialogResult.Retry)
                    { Update_retry = true; return; }
                    Update_Faild = true;
                    Update_checked = true;
                    break;
                case 0:
                    if (!Go_Exit)
                        if (MessageBox.Show("Faild to connect server !", "Update msg", MessageBoxButtons.RetryCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification) == DialogResult.Retry)
                        { Update_retry = true; return; }
                    Update_Faild = true;
                    Update_checked = true;
                    break;
                case 1:
                    Update_checked = true;
                    break;
            }
        }
        
        
        /// <summary>
        /// Runs on the UI thread from the timer: waits for the background check, compares versions
        /// and, if the user agrees, downloads, installs and restarts; every exit path calls
        /// Application.Exit or returns when Go_Exit is set.
        /// </summary>
        void Start_Back_Work(object sender, EventArgs e)
        {
            Back_Work.Stop();
            //wait for update to check all
            do
            {
                // DoEvents keeps the form painting and lets FormClosing and the WebClient events
                // run while this handler loops.
                Application.DoEvents();
                System.Threading.Thread.Sleep(5);
                // Restarts the worker only once the previous run has fully ended, then clears the
                // flag so it is restarted once per Retry.
                if (Update_retry) { if (!Make_BackG.IsBusy) { Make_BackG.RunWorkerAsync(); Update_retry = false; } }
            }
            while (!Go_Exit && !Update_checked);

            //update finish and we have updates
            if (Update_Faild || Go_Exit)
            {
                // A failed check or a closing form ends the process at once instead of returning
                // to the message loop.
                Environment.Exit(Environment.ExitCode);
                Application.Exit();
            }
            else
            {
                try
                {

                    // Lines are copied into a fixed 1000-slot array; a log longer than that, or a
                    // null log, throws and is swallowed, leaving the box empty.
                    String[] chlog = new String[1000];
                    int tmp = 0;
                    foreach (String T in updateLog)
                    {
                        chlog.SetValue(T, tmp);
                        tmp++;
                    }
                    ChangeLogTextBox.Lines = chlog;
                }
                catch
                {

                }
                // An unparsable current version becomes 0.0.0.
                Version Local_Ver = new Version();
                try
                {
                    Local_Ver = new Version(Ver_Cur_Label.Text);
                }
                catch
                {
                    Local_Ver = new Version("0.0.0");
                }

                // Update list entry [0] is the latest version; it is shown as text first and then
                // parsed, falling back to 0.2.5.
                Ver_last_Label.Text = updatelinks[0];
                Version Last_Ver = new Version();
                try
                {
                    Last_Ver = new Version(Ver_last_Label.Text);
                }
                catch
                {
                    Last_Ver = new Version("0.2.5");
                }
                Version Min_Ver = new Version();
                try
                {
                    // Entry [1] is the minimum supported version, also falling back to 0.2.5 when
                    // it does not parse.
                    Min_Ver = new Version(updatelinks[1]);
                }
                catch
                {
                    Min_Ver = new Version("0.2.5");
                }

                // Below the minimum no automatic update is offered: the manual download address
                // [2] is opened and the app exits. Example: local 0.2.4 against minimum 0.2.5
                // gives CompareTo < 0.
                if (Local_Ver.CompareTo(Min_Ver) < 0)
                {
                    MessageBox.Show(OLD_MSG, Update_Ttile_MSG, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                    try { Process.Start(updatelinks[2]); }
                    catch { }
                    Application.Exit();
                    return;
                }

                // From here the manual download button is usable, since updatelinks[2] is known to
                // exist.
                DLmanuallyButton.Enabled = true;
                Ver_last_Label.Enabled = true;

                if (Local_Ver.CompareTo(Last_Ver) > 0)
                {
                    MessageBox.Show(Invalid_Ver_MSG, Update_Ttile_MSG, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                    try { Process.Start(updatelinks[2]); }
                    catch { }
                    Application.Exit();
                    return;
                }
                
                //local < last then update
                if (Local_Ver.CompareTo(Last_Ver) < 0)
                {
                    // Passing Go as the first command-line argument skips the Yes/No prompt and
                    // updates straight away.
                    String[] Com_LN = Environment.GetCommandLineArgs();
                    if ( (Com_LN.Length > 1 && Com_LN[1] == "Go") || ( MessageBox.Show(New_Version_MSG + " (" + Ver_last_Label.Text + ")", Update_Find_MSG, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification) == DialogResult.Yes))
                    {
						// Yes
						DLProgressBar.Visible = true;
						Update_checkProgressBar.Visible = false;
						// GetLang, called next, subscribes Completed and ProgressChanged on
						// webClient; the download waits below depend on those handlers, so GetLang
						// must run before any file download.
						DLProgressBar.Value = 0;
						//update GetLang
						GetLang();
						if (Go_Exit) return;

						//Connect to DL 


						//dl file O_Pluss.dll

						Version Local_Ver_OP = new Version();
						// O_Pluss.dll is downloaded only when its file version is below entry [4];
						// an unreadable local version counts as 0.0.0 and an unparsable server
						// version as 1.0.0.
						try { Local_Ver_OP = new Version(FileVersionInfo.GetVersionInfo(path_DLL + "\\O_Pluss.dll").FileVersion); }
						catch { Local_Ver_OP = new Version("0.0.0"); }
						Version Last_Ver_OP = new Version();
						try { Last_Ver_OP = new Version(updatelinks[4]); }
						catch { Last_Ver_OP = new Version("1.0.0"); }

						if (Local_Ver_OP.CompareTo(Last_Ver_OP) < 0)
						{
							OplusDL = true;
							DL_Comp = false;
							HeaderLabel.Text = DL_TXT + " O_Pluss.dll ...";
							try
							{
								// The first attempt uses an empty WebProxy (a direct connection);
								// the system default proxy is tried only if starting the download
								// throws.
								webClient.Proxy = new WebProxy();
								webClient.Headers[HttpRequestHeader.UserAgent] = "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.0; Trident/4.0)";
								webClient.Headers[HttpRequestHeader.Accept] = "*/*";
								webClient.Headers[HttpRequestHeader.AcceptEncoding] = "identity";
								webClient.Headers[HttpRequestHeader.AcceptLanguage] = "en-US,en;q=0.5";
								webClient.Headers[HttpRequestHeader.AcceptCharset] = "*";
								webClient.DownloadFileAsync(new Uri(updatelinks[5]), Application.StartupPath + "\\O_Pluss.tmp");

							}
							catch
							{
								// Errors raised during the transfer itself are not seen here,
								// since DownloadFileAsync reports them through Completed; they are
								// caught later by the size check.
								try
								{
									webClient.Proxy = WebProxy.GetDefaultProxy();
									webClient.Headers[HttpRequestHeader.UserAgent] = "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.0; Trident/4.0)";
									webClient.Headers[HttpRequestHeader.Accept] = "*/*";
									webClient.Headers[HttpRequestHeader.AcceptEncoding] = "identity";
									webClient.Headers[HttpRequestHeader.AcceptLanguage] = "en-US,en;q=0.5";
									webClient.Headers[HttpRequestHeader.AcceptCharset] = "*";
									webClient.DownloadFileAsync(new Uri(updatelinks[5]), Application.StartupPath + "\\O_Pluss.tmp");
								}
								catch
								{
									MessageBox.Show(DL_Fail_MSG, Update_Ttile_MSG, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
									DLmanuallyButton_Click(sender, e);
									Application.Exit();
									return;
								}
							}
						}
						else
						{
							// Nothing to download for the DLL, so the download step counts as
							// complete and the wait below is skipped.
							DL_Comp = true;
						}


						if (OplusDL)
						{
							// Polls until Completed fires; returning on Go_Exit leaves the partly
							// written .tmp file in place.
							do
							{
								if (Go_Exit) return;
								Application.DoEvents();
								System.Threading.Thread.Sleep(5);
							} while (!DL_Comp);
							// A missing Content-Length header converts to 0, so a non-empty file
							// then fails the check. Example: header 52000 and file 52000 passes;
							// header missing and file 52000 fails.
							try { bytes_total = Convert.ToInt64(webClient.ResponseHeaders["Content-Length"]); }
							catch { bytes_total = 0; }
							long bytes_Real_total = File.Exists(Application.StartupPath + "\\O_Pluss.tmp") ? new System.IO.FileInfo(Application.StartupPath + "\\O_Pluss.tmp").Length : 0;
							if (bytes_Real_total == 0 || bytes_total != bytes_Real_total)
							{
								MessageBox.Show(DL_Fail_MSG, Update_Ttile_MSG, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
								DLmanuallyButton_Click(sender, e);
								Application.Exit();
								return;
							}
						}
						//dl file go.exe
						DL_Comp = false;
						// Go.exe is always downloaded on this path, whether or not O_Pluss was.
						DLProgressBar.Value = 0;
						HeaderLabel.Text = DL_TXT + " Go.exe ...";
						try
						{
							webClient.Proxy = new WebProxy();
							webClient.Headers[HttpRequestHeader.UserAgent] = "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.0; Trident/4.0)";
							webClient.Headers[HttpRequestHeader.Accept] = "*/*";
							webClient.Headers[HttpRequestHeader.AcceptEncoding] = "identity";
							webClient.Headers[HttpRequestHeader.AcceptLanguage] = "en-US,en;q=0.5";
							webClient.Headers[HttpRequestHeader.AcceptCharset] = "*";
							// Entry [3] is the Go.exe download address; the file is saved as
							// Go.tmp next to the executable and only copied over Go.exe after
							// verification.
							webClient.DownloadFileAsync(new Uri(updatelinks[3]), Application.StartupPath + "\\Go.tmp");

						}
						catch
						{
							try
							{
								webClient.Proxy = WebProxy.GetDefaultProxy();
								webClient.Headers[HttpRequestHeader.UserAgent] = "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.0; Trident/4.0)";
								webClient.Headers[HttpRequestHeader.Accept] = "*/*";
								webClient.Headers[HttpRequestHeader.AcceptEncoding] = "identity";
								webClient.Headers[HttpRequestHeader.AcceptLanguage] = "en-US,en;q=0.5";
								webClient.Headers[HttpRequestHeader.AcceptCharset] = "*";
								webClient.DownloadFileAsync(new Uri(updatelinks[3]), Application.StartupPath + "\\Go.tmp");
							}
							catch
							{
								MessageBox.Show(DL_Fail_MSG, Update_Ttile_MSG, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
								DLmanuallyButton_Click(sender, e);
								Application.Exit();
								return;
							}
						}
						// Same completion wait as for the DLL; DL_Comp was cleared before the
						// download started.
						do
						{
							if (Go_Exit) return;
					Application.DoEvents();
							System.Threading.Thread.Sleep(5);
						} while (!DL_Comp);

						//check download file
						try { bytes_total = Convert.ToInt64(webClient.ResponseHeaders["Content-Length"]); }
						catch { bytes_total = 0; }
						// Same size check as for the DLL: the file must be non-empty and match the
						// reported Content-Length exactly.
						long bytes_Real_total2 = File.Exists(Application.StartupPath + "\\Go.tmp") ? new System.IO.FileInfo(Application.StartupPath + "\\Go.tmp").Length : 0;
						if (bytes_Real_total2 == 0 || bytes_total != bytes_Real_total2)
						{
							MessageBox.Show(DL_Fail_MSG, Update_Ttile_MSG, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
							DLmanuallyButton_Click(sender, e);
							Application.Exit();
							return;
						}

						HeaderLabel.Text = Install_TXT;

						if (Go_Exit) return;
						// Running Go processes would lock Go.exe, so they are killed after a
						// notice, waiting up to two seconds for each to exit.
						Process[] procs = Process.GetProcessesByName("Go");
						if (procs.Length != 0)
						{
							MessageBox.Show(Close_Proc_MSG, Update_Ttile_MSG, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
							foreach (Process p in procs)
							{
								try { p.Kill(); p.WaitForExit(2000); }
								catch { }
							}
						}

						//Close Plus
						if (Go_Exit) return;
						// Only when the DLL is being replaced, messenger processes that have a
						// module whose name contains o_pluss are killed, since they hold the DLL
						// open.
						if (OplusDL)
						{
							Process[] Gps = Process.GetProcessesByName("GarenaMessenger");
							foreach (Process gps in Gps)
							{
								try
								{
									// Reading Modules can throw for processes this one cannot
									// inspect; the catch skips such processes.
									ProcessModuleCollection modCollection = gps.Modules;
									foreach (ProcessModule mod in modCollection)
									{

										if (mod.ModuleName.ToLower().Contains("o_pluss"))
										{
											gps.Kill();
											gps.WaitForExit(2000);
											break;
										}
									}
								}
								catch { }
							}
						}


						//Close Room
						if (Go_Exit) return;
						//new Oplus 
						if (OplusDL || ORoomDL)
						{
							// Room processes are checked for o_pluss or o_room modules and killed
							// the same way when either DLL is being replaced.
							Process[] gProc = Process.GetProcessesByName("garena_room");
							foreach (Process gps in gProc)
							{
								try
								{
									ProcessModuleCollection modCollection = gps.Modules;
									foreach (ProcessModule mod in modCollection)
									{

										if (mod.ModuleName.ToLower().Contains("o_pluss") || mod.ModuleName.ToLower().Contains("o_room"))
										{
											gps.Kill();
											gps.WaitForExit(2000);
											break;
										}
									}
								}
								catch { }
							}
						}

						if (Go_Exit) return;

						//replace go.exe
						bool x = false;
						// Copies Go.tmp over Go.exe, offering Retry while the copy fails (for
						// example while the file is still locked).
						do
						{
							if (Go_Exit) return;
							try
							{
								if (File.Exists(Application.StartupPath + "\\Go.tmp"))
								{
									// x is set right after the copy, so if the following delete
									// fails the catch shows a prompt but the loop does not copy
									// again.
									File.Copy(Application.StartupPath + "\\Go.tmp", Application.StartupPath + "\\Go.exe", true);
									x = true;
									File.Delete(Application.StartupPath + "\\Go.tmp");
								}
								else
								{
									MessageBox.Show(DL_Miss_MSG, Update_Ttile_MSG, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
									DLmanuallyButton_Click(sender, e);
									Application.Exit();
									return;
								}
							}
							catch
							{
								if (MessageBox.Show(Close_Go_MSG, Update_Ttile_MSG, MessageBoxButtons.RetryCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification) == DialogResult.Cancel)
								{
									Application.Exit();
								}
							}
						}
						while (!x);
						x = false;

						//replace plus dll
						//new Oplus 
						if (OplusDL)
						{
							// Same copy-with-retry loop for the DLL, into the Libraries folder.
							do
							{
								if (Go_Exit) return;
								try
								{
									if (File.Exists(Application.StartupPath + "\\O_Pluss.tmp"))
									{
										File.Copy(Application.StartupPath + "\\O_Pluss.tmp", path_DLL + "\\O_Pluss.dll", true);
										x = true;
										File.Delete(Application.StartupPath + "\\O_Pluss.tmp");
									}
									else
									{
										MessageBox.Show(DL_Miss_MSG, Update_Ttile_MSG, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
										DLmanuallyButton_Click(sender, e);
										Application.Exit();
										return;
									}
								}
								catch
								{
									if (MessageBox.Show(Close_Gg_MSG, Update_Ttile_MSG, MessageBoxButtons.RetryCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification) == DialogResult.Cancel)
									{
										Application.Exit();
									}
								}
							}
							while (!x);
							x = false;
						}
                        if (ORoomDL)
                        {
                            // Same replacement loop for O_Room.dll, run only when ORoomDL is set.
                            do
                            {
                                if (Go_Exit) return;
                                try
                                {
                                    if (File.Exists(Application.StartupPath + "\\O_Room.tmp"))
                                    {
                                        File.Copy(Application.StartupPath + "\\O_Room.tmp", path_DLL + "\\O_Room.dll", true);
                                        x = true;
                                        File.Delete(Application.StartupPath + "\\O_Room.tmp");
                                    }
                                    else
                                    {
                                        MessageBox.Show(DL_Miss_MSG, Update_Ttile_MSG, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                                        DLmanuallyButton_Click(sender, e);
                                        Application.Exit();
                                        return;
                                    }
                                }
                                catch
                                {
                                    if (MessageBox.Show("Close Garena_Room  & retry", Update_Ttile_MSG, MessageBoxButtons.RetryCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification) == DialogResult.Cancel)
                                    {
                                        Application.Exit();
                                    }
                                }
                            }
                            while (!x);
                            x = false;
                        }
						// Done
						if (Go_Exit) return;
						// Reaching here means every required file was replaced; the new Go.exe is
						// started and this updater exits.
						MessageBox.Show(Updated_MSG, Update_Ttile_MSG, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
						//run new Go.exe
						try { Process.Start(Application.StartupPath + "\\Go.exe"); }
						catch { }
						Application.Exit();
						// End Done
					}
                    else
                    {
                        // The user declined the update, so the app exits without downloading
                        // anything.
                        Application.Exit();
                    }
                    //End Yes
                }
                else
                {
                    // Already up to date: language files are still brought in line with the server
                    // before exiting.
                    GetLang();
                    if (Go_Exit) return;
                    MessageBox.Show(Last_MSG, Update_Ttile_MSG, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);                    
                    Application.Exit();
                }
            }
        }

		/// <summary>
		/// Brings local language files in line with the server list: collects local ini versions,
		/// then for each server line downloads the file when it is missing locally or its version
		/// differs, verifying and copying it into place.
		/// </summary>
		public void GetLang()
		{
            if (Go_Exit) return;
			// These subscriptions are what set DL_Comp and move DLProgressBar for every later
			// download, including Go.exe and O_Pluss.dll; a second call would add them twice.
			webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(Completed);
			webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(ProgressChanged);

			// Only files with a non-empty Setting/Version key are listed; unreadable files are
			// skipped by the empty catch.
			if (System.IO.Directory.Exists(Application.StartupPath + "\\Languages"))
			{
				String path = Application.StartupPath + "\\Languages";
				DirectoryInfo dirInfo = new DirectoryInfo(path);
				// This will return a FileInfo array.
				foreach (FileInfo f in dirInfo.GetFiles("*.ini"))
				{
					try
					{
						if (!string.IsNullOrEmpty(buff = ini.IniReadValue("Setting", "Version", f.FullName)))
						{
							Languages tmp = new Languages();
							// The name is the text before the first dot, so French.ini and
							// French.old.ini both give French.
							tmp.Name = f.Name.Split('.')[0];
							tmp.File = f.FullName;
							Version locVer = new Version();
							// An unparsable local version becomes 0.0.0, which differs from any
							// real server version and so forces a download.
							try { locVer = new Version(buff); }
							catch { locVer = new Version("0.0.0"); }
							tmp.Ver = locVer;
							List_Langs.Add(tmp);
						}

					}
					catch
					{

					}
				}
			}
			//find lagn in server
			foreach (String LangLine in updateLang)
			{
				// Each line is split on |: first field name, second version, third download
				// address; a line whose second field is missing or not a version is skipped by
				// continue.
				String Lname = LangLine.Split('|')[0];
				Version Lversion = new Version();
				try { Lversion = new Version(LangLine.Split('|')[1]); }
				catch { continue; }
				String Ldownload = LangLine.Split('|')[2];
				// Name matching is exact and case-sensitive; FindIndex returns -1 when no local
				// file has that name.
				int tmp = List_Langs.FindIndex(item => item.Name == Lname);
                // Cleared before each language so the wait loop below tracks only this download.
                DL_Comp = false;
				if (tmp > -1)
				{
					//Found
					Languages thisOne = List_Langs[tmp];

					//New Version
					if (Lversion != thisOne.Ver)
					{
						// Any difference triggers a download, so a server version lower than the
						// local one also replaces the file.
						DLProgressBar.Visible = true;
						Update_checkProgressBar.Visible = false;
						DLProgressBar.Value = 0;
						HeaderLabel.Text = DL_Lang_MSG + Lname + " ...";
						try
						{
							webClient.Proxy = new WebProxy();
							webClient.Headers[HttpRequestHeader.UserAgent] = "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.0; Trident/4.0)";
							webClient.Headers[HttpRequestHeader.Accept] = "*/*";
							webClient.Headers[HttpRequestHeader.AcceptEncoding] = "identity";
							webClient.Headers[HttpRequestHeader.AcceptLanguage] = "en-US,en;q=0.5";
							webClient.Headers[HttpRequestHeader.AcceptCharset] = "*";
							webClient.DownloadFileAsync(new Uri(Ldownload), Application.StartupPath + "\\lng.tmp");

						}
						catch
						{
							try
							{
								webClient.Proxy = WebProxy.GetDefaultProxy();
								webClient.Headers[HttpRequestHeader.UserAgent] = "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.0; Trident/4.0)";
								webClient.Headers[HttpRequestHeader.Accept] = "*/*";
								webClient.Headers[HttpRequestHeader.AcceptEncoding] = "identity";
								webClient.Headers[HttpRequestHeader.AcceptLanguage] = "en-US,en;q=0.5";
								webClient.Headers[HttpRequestHeader.AcceptCharset] = "*";
								webClient.DownloadFileAsync(new Uri(Ldownload), Application.StartupPath + "\\lng.tmp");
							}
							catch
							{
								MessageBox.Show(DL_Fail_MSG, Update_Ttile_MSG, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
								Process.Start(updatelinks[2]);
								Application.Exit();
								return;
							}
						}
						// Waits for Completed as the other downloads do, returning early when the
						// form is closing.
						do
						{
							if (Go_Exit) return;
					Application.DoEvents();
							System.Threading.Thread.Sleep(5);
						} while (!DL_Comp);
						// Same size check as the program downloads, using the shared bytes_total
						// field.
						try { bytes_total = Convert.ToInt64(webClient.ResponseHeaders["Content-Length"]); }
						catch { bytes_total = 0; }
						long bytes_Real_total = File.Exists(Application.StartupPath + "\\lng.tmp") ? new System.IO.FileInfo(Application.StartupPath + "\\lng.tmp").Length : 0;
						if (bytes_Real_total == 0 || bytes_total != bytes_Real_total)
						{
							MessageBox.Show(DL_Miss_MSG, Update_Ttile_MSG, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
							Process.Start(updatelinks[2]);
							Application.Exit();
							return;
						}
						//replace Lang
						bool x = false;
						// Overwrites the existing language file found in List_Langs, at its
						// original path.
						do
						{
							if (Go_Exit) return;
							try
							{
								if (File.Exists(Application.StartupPath + "\\lng.tmp"))
								{
									File.Copy(Application.StartupPath + "\\lng.tmp", thisOne.File, true);
									x = true;
									File.Delete(Application.StartupPath + "\\lng.tmp");
								}
								else
								{
									MessageBox.Show(DL_Miss_MSG, Update_Ttile_MSG, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
									Process.Start(updatelinks[2]);
									Application.Exit();
									return;
								}
							}
							catch
							{
								if (MessageBox.Show(Copy_MSG + Lname, Update_Ttile_MSG, MessageBoxButtons.RetryCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification) == DialogResult.Cancel)
								{
									Process.Start(updatelinks[2]);
									Application.Exit();
								}
							}
						}
						while (!x);
						x = false;
					}
				}
				else
				{//Not found Lang then download It
					// Language missing locally: downloaded the same way and saved as
					// Languages\<name>.ini.
					DLProgressBar.Visible = true;
					Update_checkProgressBar.Visible = false;
					DLProgressBar.Value = 0;
					HeaderLabel.Text = DL_Lang_MSG + Lname + " ...";
					try
					{
						webClient.Proxy = new WebProxy();
						webClient.Headers[HttpRequestHeader.UserAgent] = "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.0; Trident/4.0)";
						webClient.Headers[HttpRequestHeader.Accept] = "*/*";
						webClient.Headers[HttpRequestHeader.AcceptEncoding] = "identity";
						webClient.Headers[HttpRequestHeader.AcceptLanguage] = "en-US,en;q=0.5";
						webClient.Headers[HttpRequestHeader.AcceptCharset] = "*";
						webClient.DownloadFileAsync(new Uri(Ldownload), Application.StartupPath + "\\lng.tmp");

					}
					catch
					{
						try
						{
							webClient.Proxy = WebProxy.GetDefaultProxy();
							webClient.Headers[HttpRequestHeader.UserAgent] = "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.0; Trident/4.0)";
							webClient.Headers[HttpRequestHeader.Accept] = "*/*";
							webClient.Headers[HttpRequestHeader.AcceptEncoding] = "identity";
							webClient.Headers[HttpRequestHeader.AcceptLanguage] = "en-US,en;q=0.5";
							webClient.Headers[HttpRequestHeader.AcceptCharset] = "*";
							webClient.DownloadFileAsync(new Uri(Ldownload), Application.StartupPath + "\\lng.tmp");
						}
						catch
						{
							MessageBox.Show(DL_Fail_MSG, Update_Ttile_MSG, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
							Process.Start(updatelinks[2]);
							Application.Exit();
							return;
						}
					}
					do
					{
						if (Go_Exit) return;
					Application.DoEvents();
						System.Threading.Thread.Sleep(5);
					} while (!DL_Comp);
					try { bytes_total = Convert.ToInt64(webClient.ResponseHeaders["Content-Length"]); }
					catch { bytes_total = 0; }
					long bytes_Real_total = File.Exists(Application.StartupPath + "\\lng.tmp") ? new System.IO.FileInfo(Application.StartupPath + "\\lng.tmp").Length : 0;
					if (bytes_Real_total == 0 || bytes_total != bytes_Real_total)
					{
						MessageBox.Show(DL_Fail_MSG, Update_Ttile_MSG, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
						Process.Start(updatelinks[2]);
						Application.Exit();
						return;
					}
					//copy
					bool x = false;
					do
					{
						if (Go_Exit) return;
						try
						{
							if (File.Exists(Application.StartupPath + "\\lng.tmp"))
							{
								// The file name comes straight from the server's name field, for
								// example French gives Languages\French.ini.
								File.Copy(Application.StartupPath + "\\lng.tmp", path_Lang + "\\" + Lname + ".ini", true);
								x = true;
								File.Delete(Application.StartupPath + "\\lng.tmp");
							}
							else
							{
								MessageBox.Show(DL_Miss_MSG, Update_Ttile_MSG, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
								Process.Start(updatelinks[2]);
								Application.Exit();
								return;
							}
						}
						catch
						{
							if (MessageBox.Show(Copy_MSG + Lname, Update_Ttile_MSG, MessageBoxButtons.RetryCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification) == DialogResult.Cancel)
							{
								Process.Start(updatelinks[2]);
								Application.Exit();
							}
						}
					}
					while (!x);
					x = false;
				}
			}
		}
        /// <summary>
        /// Returns the value of key MSG in Section of the selected language file, or Defualt when
        /// no file is selected (File.Exists(null) is false) or the value is empty.
        /// </summary>
        public static string DoTranslateMSG(string MSG, string Defualt,string Section)
        {
            if (File.Exists(Langs_File))
            {
                if (!String.IsNullOrEmpty(buff3 = ini2.IniReadValue(Section, MSG, Langs_File)))
                {
                    return buff3;
                }
            }

            return Defualt;
        }
        /// <summary>
        /// Separate reader used only by the static helpers, since they cannot reach the instance
        /// field ini.
        /// </summary>
        private static INI ini2 = new INI();
        /// <summary>
        /// Replaces captions of the listed controls with the value stored under each control's Name
        /// in Section; controls without a value keep their text. Every list it iterates must be
        /// non-null, or foreach throws.
        /// </summary>
        public static void DoTranslate(MainForm.MetroObjects toTranslate,string Section)
        {
            if (File.Exists(Langs_File))
            {
                foreach (MetroFramework.Controls.MetroCheckBox checkBox in toTranslate.MetroCheckBox)
                {
                    if (!string.IsNullOrEmpty(buff3 = ini2.IniReadValue(Section, checkBox.Name, Langs_File)))
                    {
                        checkBox.Text = buff3;
                    }
                }
                foreach (MetroFramework.Controls.MetroRadioButton radioButton in toTranslate.MetroRadioButton)
                {
                    if (!string.IsNullOrEmpty(buff3 = ini2.IniReadValue(Section, radioButton.Name, Langs_File)))
                    {
                        radioButton.Text = buff3;
                    }
                }
                foreach (MetroFramework.Controls.MetroButton button in toTranslate.MetroButton)
                {
                    if (!string.IsNullOrEmpty(buff3 = ini2.IniReadValue(Section, button.Name, Langs_File)))
                    {
                        button.Text = buff3;
                    }
                }

                foreach (MetroFramework.Controls.MetroLabel label in toTranslate.MetroLabel)
                {
                    if (!string.IsNullOrEmpty(buff3 = ini2.IniReadValue(Section, label.Name, Langs_File)))
                    {
                        label.Text = buff3;
                    }
                }
                foreach (MetroFramework.Controls.MetroTextBox textBox in toTranslate.MetroTextBox)
                {
                    if (!string.IsNullOrEmpty(buff3 = ini2.IniReadValue(Section, textBox.Name, Langs_File)))
                    {
                        // Text boxes and combo boxes get their PromptText, not their Text, set
                        // from the file.
                        textBox.PromptText = buff3;
                    }
                }

                foreach (MetroFramework.Controls.MetroComboBox comboBox in toTranslate.MetroComboBox)
                {
                    if (!string.IsNullOrEmpty(buff3 = ini2.IniReadValue(Section, comboBox.Name, Langs_File)))
                    {
                        comboBox.PromptText = buff3;
                    }
                }
                foreach (System.Windows.Forms.Button button in toTranslate.Button)
                {
                    if (!String.IsNullOrEmpty(buff3 = ini2.IniReadValue(Section, button.Name, Langs_File)))
                    {
                        button.Text = buff3;
                    }
                }
            }
        }
        /// <summary>
        /// Groups controls by type for DoTranslate; only the check box, radio button, Metro button,
        /// label, text box, combo box and plain Button lists are read there.
        /// </summary>
        public struct MetroObjects
        {
            public List<MetroFramework.Controls.MetroCheckBox> MetroCheckBox;
            public List<MetroFramework.Controls.MetroRadioButton> MetroRadioButton;
            public List<MetroFramework.Controls.MetroButton> MetroButton;
            public List<MetroFramework.Controls.MetroLabel> MetroLabel;
            public List<MetroFramework.Controls.MetroComboBox> MetroComboBox;
            public List<MetroFramework.Controls.MetroTextBox> MetroTextBox;
            public List<MetroFramework.Controls.MetroContextMenu> MetroContextMenu;
            public List<MetroFramework.Controls.MetroTabControl> MetroTabControl;
            public List<System.Windows.Forms.Button> Button;
            public List<System.Windows.Forms.Label> Label;
        }
        /// <summary>
        /// Applies the selected language to this form: the three labels and the manual download
        /// button by control name in section FormUpdate, then each message field by its own name in
        /// FormMain or FormUpdate.
        /// </summary>
        private void Make_Translate()
        {
            if (File.Exists(Langs_File))
            {
                // All lists are created, even unused ones, so DoTranslate can iterate any of them
                // without a null check.
                MetroObjects toTranslate = new MetroObjects();
                toTranslate.MetroCheckBox = new List<MetroFramework.Controls.MetroCheckBox>();
                toTranslate.MetroButton = new List<MetroFramework.Controls.MetroButton>();
                toTranslate.MetroRadioButton = new List<MetroFramework.Controls.MetroRadioButton>();
                toTranslate.MetroLabel = new List<MetroFramework.Controls.MetroLabel>();
                toTranslate.MetroComboBox = new List<MetroFramework.Controls.MetroComboBox>();
                toTranslate.MetroTextBox = new List<MetroFramework.Controls.MetroTextBox>();
                toTranslate.MetroContextMenu = new List<MetroFramework.Controls.MetroContextMenu>();
                toTranslate.MetroTabControl = new List<MetroFramework.Controls.MetroTabControl>();
                toTranslate.Button= new List<System.Windows.Forms.Button>();
                toTranslate.Label= new List<System.Windows.Forms.Label>();
                
                // The version number labels are not listed, so their values are never replaced by
                // translations.
                toTranslate.MetroLabel.Add(HeaderLabel);
                toTranslate.MetroLabel.Add(Last_Ver_Label);
                toTranslate.MetroLabel.Add(Current_ver_Label);
      
                toTranslate.MetroButton.Add(DLmanuallyButton);                
                DoTranslate(toTranslate, "FormUpdate");
                
                Restore_MSG = DoTranslateMSG("Restore_MSG", Restore_MSG, "FormMain");
                Libraries_MSG = DoTranslateMSG("Libraries_MSG", Libraries_MSG, "FormMain");
                Update_Problem_MSG = DoTranslateMSG("Update_Problem_MSG", Update_Problem_MSG, "FormMain");
                Update_Find_MSG = DoTranslateMSG("Update_Find_MSG", Update_Find_MSG, "FormMain");
                Update_Ttile_MSG = DoTranslateMSG("Update_Ttile_MSG", Update_Ttile_MSG, "FormMain");
                Update_Failed_MSG = DoTranslateMSG("Update_Failed_MSG", Update_Failed_MSG, "FormMain");
                New_Version_MSG = DoTranslateMSG("New_Version_MSG", New_Version_MSG, "FormMain");


                OLD_MSG = DoTranslateMSG("OLD_MSG", OLD_MSG, "FormUpdate");
                Invalid_Ver_MSG = DoTranslateMSG("Invalid_Ver_MSG", Invalid_Ver_MSG, "FormUpdate");
                DL_TXT = DoTranslateMSG("DL_TXT", DL_TXT, "FormUpdate");
                DL_Fail_MSG = DoTranslateMSG("DL_Fail_MSG", DL_Fail_MSG, "FormUpdate");
                Install_TXT = DoTranslateMSG("Install_TXT", Install_TXT, "FormUpdate");
                Close_Proc_MSG = DoTranslateMSG("Close_Proc_MSG", Close_Proc_MSG, "FormUpdate");
                DL_Miss_MSG = DoTranslateMSG("DL_Miss_MSG", DL_Miss_MSG, "FormUpdate");
                Close_Go_MSG = DoTranslateMSG("Close_Go_MSG", Close_Go_MSG, "FormUpdate");
                Close_Gg_MSG = DoTranslateMSG("Close_Gg_MSG", Close_Gg_MSG, "FormUpdate");
                Updated_MSG = DoTranslateMSG("Updated_MSG", Updated_MSG, "FormUpdate");
                Last_MSG = DoTranslateMSG("Last_MSG", Last_MSG, "FormUpdate");
                DL_Lang_MSG = DoTranslateMSG("DL_Lang_MSG", DL_Lang_MSG, "FormUpdate");
                Copy_MSG = DoTranslateMSG("Copy_MSG", Copy_MSG, "FormUpdate");
            }
        }
        /// <summary>
        /// Runs for every download on the shared client; e.ProgressPercentage is 0 to 100, matching
        /// the bar's range.
        /// </summary>
        void ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            DLProgressBar.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Fires for success, error and cancellation alike; the callers tell them apart only
        /// through the later file size check.
        /// </summary>
        void Completed(object sender, AsyncCompletedEventArgs e)
        {
            DL_Comp = true;
        }

        /// <summary>
        /// Setting Go_Exit first lets every wait loop and step in Start_Back_Work return at its
        /// next check.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {   
            //App closed
            Go_Exit = true;
            // Cancelling the running download raises Completed, so any wait on DL_Comp also ends.
            webClient.CancelAsync(); 
        }

        private void MainForm_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens update list entry [2] with the shell; any failure, including an update list that
        /// was never fetched, is ignored.
        /// </summary>
        private void DLmanuallyButton_Click(object sender, EventArgs e)
        {
            try { Process.Start(updatelinks[2]); }
            catch { }
        }

    }
}
