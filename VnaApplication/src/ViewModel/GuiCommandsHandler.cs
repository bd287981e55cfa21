/*
 * Handles GUI commands that arrive as GuiCommandMessage through the MVVM Light messenger,
 * registered once in the constructor. Each command is matched on its text and routed to the
 * culture setting, the help window, the active channel, the API log severity or log archiving. Log
 * archiving runs on a background task. It stages recent TempFiles folders, the connected
 * instrument's calibration file and an instrument state file saved via SCPI in a random temp
 * folder, zips that folder to the requested path, then deletes it. Failures during archiving are
 * only logged.
 */
using GalaSoft.MvvmLight;
using log4net;
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using VnaApplication.ViewModel.Messages;

namespace VnaApplication.ViewModel
{
    public class GuiCommandsHandler : ViewModelBase
    {
		private static readonly ILog _log = LogManager.GetLogger("GuiCommandsHandler");
        public GuiCommandsHandler()
        {
            this.MessengerInstance.Register<GuiCommandMessage>
                (this, (e) =>
                {
                    // Matching ignores case and surrounding whitespace, so " :gui:help " selects
                    // ":GUI:HELP". Parameters are passed on unchanged.
                    switch(e.Command.Trim().ToUpper()) {
                        case ":GUI:CULTURE":
                            ViewModelLocator.Instance.LocalizationManager.Culture = e.Parameters;
                            break;
                        case ":GUI:HELP":
                            ViewModelLocator.Instance.Main.ShowHelpWindowCommand.Execute(null);
                            break;
                        case ":GUI:SET:ACTIVE:CHANNEL":
                            // The parameter is a 1-based channel number and the window manager
                            // takes a 0-based index, so "2" becomes 1.
                            Model.MultiWindowManager.Instance.SetActiveWindowByChannel(Convert.ToInt32(e.Parameters) - 1);
                            break;
                        case ":GUI:LOG:SEVERITY":
                            // The parameter is the numeric value of LOG_SEVERITY, not its name.
                            ViewModelLocator.Instance.ApiCallbacksHandler.VnaSetDebugSeverity((Services.VnaApiInterface.LOG_SEVERITY)Convert.ToInt32(e.Parameters));
                            break;
                        case ":GUI:LOG:SAVE":
                            SaveLog(e.Parameters);
                            break;
                        default:
                            // The exception is raised inside the messenger callback, so it
                            // surfaces on the thread that sent the message.
                            throw new NotSupportedException($"This {e.Command} Gui command not supported");
                    }
                    
                });
        }


        /// <summary>
        /// Returns at once: the task is not awaited or returned, so callers cannot tell when the
        /// zip exists or whether it was written.
        /// </summary>
        private void SaveLog(string path)
        {
            Task.Run(() =>
            {
                // A random folder name keeps each save's staging area separate from earlier or
                // concurrent saves.
                var tempFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                Directory.CreateDirectory(tempFolder);
                try
                {
                    // 1. copy logs and diag files
                    var progData = Environment.ExpandEnvironmentVariables("%ProgramData%");
                    var logsFolder = new DirectoryInfo(Path.Combine(progData, @"RenvaTia\eVNA Studio\TempFiles"));
                    // Only the two most recently written subfolders are copied, or fewer if fewer
                    // exist.
                    foreach (var dir in logsFolder.GetDirectories().OrderByDescending(f => f.LastWriteTime).Take(2))
                    {
                        Directory.CreateDirectory(Path.Combine(tempFolder, dir.Name));
                        foreach (string file in Directory.GetFiles(dir.FullName, "*.*", SearchOption.AllDirectories))
                        {
                            // Swaps the source root for the staging path, keeping the relative
                            // layout: TempFiles\run1\a\b.log becomes <staging>\run1\a\b.log.
                            var target = file.Replace(dir.FullName, Path.Combine(tempFolder, dir.Name));
                            // Nested subfolders must exist before File.Copy can write into them.
                            Directory.CreateDirectory(Path.GetDirectoryName(target));
                            File.Copy(file, target, true);
                        }
                    }
                        
                    // 2. Calibration file
                    var ID = ViewModelLocator.Instance.UsbDiscoveryManager.GetConnectedInstrument();
                    // The simulator has no calibration file of its own and uses "Default.fcal".
                    if (ID == "simulator")
                        ID = "Default";
                    var calibrationsFolder = new DirectoryInfo(Path.Combine(progData, @"RenvaTia\eVNA Studio\State"));
                    var calibrationFile = calibrationsFolder.GetFiles().SingleOrDefault(item => item.Name == ID + ".fcal");
                    if(calibrationFile != null)
                        File.Copy(calibrationFile.FullName, Path.Combine(tempFolder, calibrationFile.Name));

                    // 3. Instrument state
                    var tempPath = Path.GetTempPath() + "state.cdstate";
                    var stateFileName = Path.GetFileName(tempPath);
                    // Wait blocks this background task until the instrument has written the state
                    // file, so the following Move finds it.
                    new Model.ScpiCommand($":MMEM:STOR {tempPath}").Send(true, true, false).Wait();
                    File.Move(tempPath, Path.Combine(tempFolder, stateFileName));

                    //4. Zip Them
                    if (File.Exists(path))
                        File.Delete(path);
                    // The prior delete is needed because CreateFromDirectory fails when the
                    // destination file already exists.
                    ZipFile.CreateFromDirectory(tempFolder, path);
                }
                catch (Exception e)
                {
                    _log.Error(e);
                }
                finally
                {
                    // Runs on success and failure alike, removing the staging folder and
                    // everything in it.
                    Directory.Delete(tempFolder, true);
                }
            });
        }

    }
}
