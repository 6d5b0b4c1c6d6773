/*
 * Shows a crash dialog built from one Base64 command-line argument and lets the user act on an
 * optional offered solution. The constructor decodes the argument into five fields: message, tips,
 * a severity flag, a report path and a version. It turns the tips into bullets, pulls out any
 * "OFFER:" tip as the offer text and action, and picks one of three dialog layouts. The first
 * button runs RunResolve and then closes the form. The second button exits the process at once.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace GalviRia.ErrorReporter {
    public sealed partial class FormMain : Form {
        /// <summary>
        /// Set only in the constructor; _offerType stays Url, the enum default, when no OFFER tip
        /// has a known action prefix.
        /// </summary>
        private readonly SolutionOfferType _offerType;
        private readonly string _offer;
        private readonly string _offerParam;
        private readonly string _zipFile;

        /// <summary>
        /// Win32 call that writes one key=value pair into a section of an INI file; it returns zero
        /// on failure.
        /// </summary>
        [DllImport("KERNEL32.DLL", EntryPoint = "WritePrivateProfileStringW", CharSet = CharSet.Unicode, SetLastError = true, ExactSpelling = true,
            CallingConvention = CallingConvention.StdCall)]
        private static extern int WritePrivateProfileString(
            string lpAppName, string lpKeyName, string lpString, string lpFilename);

        public FormMain() {
            // GetCommandLineArgs includes the program path, so exactly one real argument is
            // required, or the process exits with code 2.
            if (Environment.GetCommandLineArgs().Length != 2) {
                Environment.Exit(2);
            }

            InitializeComponent();
            try {
                // A decoding error, such as invalid Base64, throws into the catch below; the
                // decoded text must hold five fields separated by "\r\r\r".
                var details = Encoding.UTF8.GetString(Convert.FromBase64String(Environment.GetCommandLineArgs().ElementAt(1))).Split(new[] { "\r\r\r" }, StringSplitOptions.None);
                // A wrong field count ends the process silently with code 0.
                if (details.Length != 5) Environment.Exit(0);

                var mainMessage = details[0];
                var tips = details[1].Split('\n');
                // Only the exact string "1" marks the error as serious; this changes the tip
                // heading and the window title.
                var seriousEnough = details[2] == "1";
                _zipFile = details[3];
                var version = details[4];

                var messageTips = "Some " + (seriousEnough ? "tips" : "general tips") + " that might help:\n";

                var hasMessageTips = false;
                for (var i = 0; i < tips.Length; i++) {
                    var tip = tips[i];
                    if (string.IsNullOrEmpty(tip)) continue;

                    // Example: "OFFER:Open log?|VIEWFILE:C:\a.log" sets _offer to "Open log?",
                    // _offerParam to "C:\a.log" and the type to ViewFile; a later OFFER tip
                    // overwrites an earlier one.
                    if (tip.StartsWith("OFFER:")) {
                        var paramIndex = tip.IndexOf('|');
                        // An OFFER tip without '|' is not taken as an offer and is shown as an
                        // ordinary bullet.
                        if (paramIndex != -1) {
                            _offer = tip.Substring("OFFER:".Length, paramIndex - "OFFER:".Length);
                            _offerParam = tip.Substring(paramIndex + 1);
                            if (_offerParam.StartsWith("RECYCLE:")) {
                                _offerParam = _offerParam.Substring("RECYCLE:".Length);
                                _offerType = SolutionOfferType.Recycle;
                            } else if (_offerParam.StartsWith("VIEWFILE:")) {
                                _offerParam = _offerParam.Substring("VIEWFILE:".Length);
                                _offerType = SolutionOfferType.ViewFile;
                            } else if (_offerParam.StartsWith("FUNC:")) {
                                _offerParam = _offerParam.Substring("FUNC:".Length);
                                _offerType = SolutionOfferType.RunFn;
                            }
                            continue;
                        }
                    }

                    // Each tip becomes "• tip;\n", for example "• Update drivers;\n".
                    messageTips += "• ";
                    messageTips += tip;
                    messageTips += ";\n";
                    hasMessageTips = true;
                }
                // The last bullet shown ends with a period.
                if (hasMessageTips) messageTips = messageTips.Substring(0, messageTips.Length - 2) + ".\n";

                messageTips += "\n";
                // With no offer and no report, only an OK button is shown; with offer text but no
                // action, the text is shown for information only; otherwise the dialog asks a
                // Yes/No question.
                if (string.IsNullOrWhiteSpace(_offer) && string.IsNullOrWhiteSpace(_zipFile)) {
                    LabelText.Text = mainMessage + (hasMessageTips ? "\n\n" : "") + (hasMessageTips ? messageTips : "");
                    Text = seriousEnough ? "Failed to launch the race" : "Unexpected error";

                    ButtonFirst.Visible = false;
                    ButtonSecond.Text = "OK";
                } else if (!string.IsNullOrWhiteSpace(_offer) && string.IsNullOrWhiteSpace(_offerParam)) {
                    LabelText.Text = mainMessage + "\n\n" + (hasMessageTips ? messageTips : "") + _offer;
                    Text = seriousEnough ? "Failed to launch the race" : "Unexpected error";

                    ButtonFirst.Visible = false;
                    ButtonSecond.Text = "OK";
                } else {
                    if (string.IsNullOrWhiteSpace(_offer)) {
                        // The default offer, used when only a report path is known, names the
                        // report and the version.
                        _offer = string.Format("Your CSP version is {2}. Detailed report “{1}” has saved in “Documents\\Assetto\u00A0Corsa\\logs”. Would you like to see it?", tips.Length > 1 ? "tips" : "tip", _zipFile, version);
                    }

                    LabelText.Text = mainMessage + "\n\n" + (hasMessageTips ? messageTips : "") + _offer;
                    Text = seriousEnough ? "Failed to launch the race" : "Unexpected error";

                    ButtonFirst.Text = "Yes";
                    ButtonSecond.Text = "No";
                }
            } catch (Exception e) {
                // Any failure while building the dialog shows the exception and exits with code 1.
                MessageBox.Show("Couldn’t even show crash message:\n" + e, "What a mess");
                Environment.Exit(1);
            }
        }

        /// <summary>
        /// Acts on the parsed offer: ViewFile selects the given file in Explorer, and RunFn sets
        /// DEV/DISABLE_STEAM_INTERFACE=1 in general.ini under the Personal folder.
        /// </summary>
        private void RunResolve() {
            if (_offerType == SolutionOfferType.Recycle) {
                MessageBox.Show("Not available", "Solution is not available");
                return;
            }
            if (_offerType == SolutionOfferType.ViewFile) {
                ViewFile(_offerParam);
                return;
            }
            if (_offerType == SolutionOfferType.RunFn) {
                var configFilename = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                    "Assetto Corsa", "cfg", "extension", "general.ini");
                WritePrivateProfileString("DEV", "DISABLE_STEAM_INTERFACE", "1", configFilename);
                return;
            }

            // Url with an empty parameter is the default-offer case, so the report is shown.
            if (string.IsNullOrWhiteSpace(_offerParam)) {
                ViewFile(_zipFile);
                return;
            }

            if (_offerParam.StartsWith("steam://validate/")) {
                Process.Start(new ProcessStartInfo { FileName = "explorer", Arguments = "steam://validate/244210" });
            } else {
                Process.Start(_offerParam);
            }
        }

        /// <summary>
        /// Explorer runs in the file's folder with /select and the bare file name; GetDirectoryName
        /// can return null, so "" is used instead.
        /// </summary>
        public static void ViewFile(string filename) {
            Process.Start(new ProcessStartInfo {
                FileName = "explorer",
                WorkingDirectory = Path.GetDirectoryName(filename) ?? "",
                Arguments = $@"/select,""{Path.GetFileName(filename)}"""
            });
        }

        /// <summary>
        /// Closing the only form ends Application.Run in Main, which ends the process.
        /// </summary>
        private void ButtonFirst_Click(object sender, EventArgs e) {
            RunResolve();
            Close();
        }

        /// <summary>
        /// Also runs on Escape, because this button is the form's CancelButton.
        /// </summary>
        private void ButtonSecond_Click(object sender, EventArgs e) {
            Environment.Exit(0);
        }

        private enum SolutionOfferType {
            Url,
            Recycle,
            ViewFile,
            RunFn
        }
    }
}
