/*
 * Opens a file or directory dialog for a property command and puts the chosen path into the
 * command's SendValue. ShowDialog reads the command's split Param1: the first field picks the
 * dialog kind, and the second field is translated into the title. Sending is left to the caller,
 * which checks the returned result. WindowService is filled by Unity through [Dependency], so an
 * instance made with new would have none.
 */
using GalaSoft.MvvmLight.Threading;
using Microsoft.Win32;
using VnaApplication.Properties;
using VnaApplication.Services.View.Interfaces;
using VnaApplication.View;
using VnaApplication.ViewModel.Commands;
using System.Linq;
using Unity;
using log4net;

namespace VnaApplication.ViewModel.DataEntryBar
{

    public class FileDataEntryBarViewModel : GalaSoft.MvvmLight.ViewModelBase
    {

        protected static readonly ILog log = LogManager.GetLogger("FileDataEntryBarViewModel");


        /// <summary>
        /// The window service, injected from the the instance
        /// </summary>
        [Dependency]
        public IWindowService WindowService { get; set; }


        #region PropertyCmd

        PropertyCommandViewModel _PropertyCmd;
        /// <summary>
        /// The command to be set
        /// </summary>
        public PropertyCommandViewModel PropertyCmd
        {
            get { return _PropertyCmd; }
            set
            {
                _PropertyCmd = value;
            }
        }
        #endregion



        /// <summary>
        /// Returns the dialog's nullable result. SendValue is written only when that result is
        /// true.
        /// </summary>
        public bool? ShowDialog()
        {
            // Param1Splited needs at least two fields. The title is translated before the kind is
            // checked.
            var title = ViewModelLocator.Instance.LocalizationManager.Translate(PropertyCmd.Param1Splited[1]);

            bool? result = null;
            string selectedFileName="";

            // The commands used for file operations have a special parameter format. 
            // They use the following csv format: 'CommandName,Title,FormatSpecifications,defaultFileName.fileExtensions,...'
            //
            // eg. 'FileLoad,Load Calibration,*.cal|...|*.*,FileName'

            if (string.Compare(PropertyCmd.Param1Splited.First(), "FileSave", true) == 0)
            {
                // string.Compare is called with ignoreCase true, so "filesave" reaches this branch
                // the same as "FileSave".
                result = WindowService.ShowSaveFileDialog(title, out selectedFileName);
            }
            else if (string.Compare(PropertyCmd.Param1Splited.First(), "FileSaveWithSaveAll", true) == 0)
            {
               // Save all is only supported in ShowSaveFileDialog<SaveAllFiles>
               result = WindowService.ShowSaveFileDialog<SaveAllFiles>(title, VnaApplication.Properties.Resources.COMMAND_SAVE, VnaApplication.Properties.Resources.COMMAND_SAVE, out selectedFileName);
            }
            else if (string.Compare(PropertyCmd.Param1Splited.First(), "FileLoad", true) == 0)
            {
                result = WindowService.ShowLoadFileDialog(title, out selectedFileName);
            }
            else if (string.Compare(PropertyCmd.Param1Splited.First(), "DirLoad", true) == 0)
            {
                // The directory dialogs take no title, so the translated title is not used for
                // DirLoad or DirSave.
                result = WindowService.ShowLoadDirDialog(out selectedFileName);
            }
            else if (string.Compare(PropertyCmd.Param1Splited.First(), "DirSave", true) == 0)
            {
                result = WindowService.ShowSaveDirDialog(out selectedFileName);
            }
            else
            {
                // Any other first field throws, and the message includes the whole CSV line joined
                // back with commas.
                throw new System.ArgumentException(string.Format("Unsupported spitted operation '{0}' in CSV line: ({1})", PropertyCmd.Param1Splited.First(), string.Join(",", PropertyCmd.Param1Splited)));
            }

            // A dismissed dialog (null) or false leaves SendValue as it was.
            if (result == true)
                PropertyCmd.SendValue = selectedFileName;

            return result;
	    }

    }
}
